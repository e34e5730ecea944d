/* Stand-in for the probe maker's native algorithm library CLib_Android (AlgoS / AlgsOprtn / RegelsatzStruct /
 * TrackingParameterStruct) that 006 P/Invokes: the 58 exports of its DllImports, with a plain fixed rule.
 * Signal: (X, Y) = x[0..1] - xLuft[0..1], amplitude r = |(X, Y)|; r < SIGNAL_MIN is no signal.
 * Group: X >= 0 (inductance rises: steel) is 0 = FE, X < 0 (eddy currents: aluminium) is 1 = NF.
 * Thickness in um: Xn = r / r0 (r0 = amplitude on the bare base), D = f * D0 * (1 / Xn - 1), at least 0.
 * Normalization stores r0 of a group, calibration the factor f (least squares over the foils) in the KorrKal block. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define KORRKAL_SIZE 440
#define NGROUPS 2
#define R0_DEFAULT 10000.0
#define D0 100.0
#define SIGNAL_MIN 100.0

typedef int (*SchreibeCb)(int ziel, short size, const void *src, void *usr);
typedef int (*MagnaSignifikantCb)(int schwelle, void *usr);
typedef void (*DebugWriteLineCb)(const char *text);

typedef struct { double r0; double f; int32_t nStd; int32_t reserved; } GroupKal;
typedef union { unsigned char raw[KORRKAL_SIZE]; GroupKal grp[NGROUPS]; } KorrKal;

static SchreibeCb g_schreibeInSonde, g_schreibeInKal;
static MagnaSignifikantCb g_magnaSignifikant;
static DebugWriteLineCb g_debugWriteLine;
static KorrKal g_kal;
static int g_algLoaded;
static unsigned char g_probe[256];
static struct {
    float offset, leiterplattenDicke, innenlochfaktor, kruemmungDurchmesser, betaDichtefaktor, dickenkorrektur;
    unsigned char matIndex, bTemperaturkorrektur, bKruemmungsKorrektur, bDickenkorrektur;
    int gruppeFestgezurrt, luftwertuebernahme;
} g_appl;

enum { NORM_STEP = 102, NORM_ERROR = 103, NORM_ENDE = 104 };
enum { KAL_GETKAL = 200, KAL_GETNSTD = 201, KAL_STEP = 206, KAL_ERROR = 207, KAL_ENDE = 208 };
enum { KALERROR_OK = 0, KALERROR_NOT_AVAILABLE = -2, KALERROR_KLEIN = -3, KALERROR_UNKNOWN = -5 };
enum { CALC_OK = 0, CALC_RULE_UNKNOWN = 2, CALC_XN_EX0XS0 = 5 };

static double signal(const int *x, const int *xLuft, double *X)
{
    double dx = (double)x[0] - xLuft[0], dy = (double)x[1] - xLuft[1];
    if (X) *X = dx;
    return sqrt(dx * dx + dy * dy);
}

static double r0Of(const KorrKal *k, int g) { return k->grp[g].r0 > 0 ? k->grp[g].r0 : R0_DEFAULT; }
static double fOf(const KorrKal *k, int g) { return k->grp[g].f > 0 ? k->grp[g].f : 1.0; }
static double uncalibrated(const KorrKal *k, int g, double r) { return D0 * (r0Of(k, g) / r - 1.0); }

static unsigned char writeKal(void *usr)
{
    return g_schreibeInKal && usr ? (unsigned char)(g_schreibeInKal(0, KORRKAL_SIZE, g_kal.raw, usr) != 0) : 0;
}

/* End of a normalization or calibration: only a finished one (state ende) takes its work and writes it back. */
static unsigned char endKal(int *state, int ende, const KorrKal *work, void *usr)
{
    int done = *state == ende;
    *state = 0;
    if (!done) return 0;
    g_kal = *work;
    return writeKal(usr);
}

/* ---- callbacks ---- */
void RegisterSchreibeInSondeCB(SchreibeCb cb) { g_schreibeInSonde = cb; }
void RegisterSchreibeInKalCB(SchreibeCb cb) { g_schreibeInKal = cb; }
void RegisterSetMagnaSignifikantCB(MagnaSignifikantCb cb) { g_magnaSignifikant = cb; }
void RegisterDebugWriteLineCB(DebugWriteLineCb cb) { g_debugWriteLine = cb; }

/* ---- alg file, rule sets, KorrKal ---- */
void *AlgoSRS_GetAlgoSData(void) { return &g_kal; }
void *AlgoSRS_GetProbeHead(void) { return g_algLoaded ? g_probe : NULL; }

void *AlgoSRS_GetProbeHeadData(const void *pData, unsigned short size)
{
    if (!pData || size == 0) return NULL;
    memcpy(g_probe, pData, size < sizeof g_probe ? size : sizeof g_probe);
    return g_probe;
}

int AlgoSRS_CheckAlgFileData(const void *pData, short size) { return pData && size > 0 ? 0 : -2; }
short AlgoSRS_GetKorrKalDataSize(void) { return KORRKAL_SIZE; }
int AlgoSRS_GetBasisMasseinheit(void) { return 1; /* AlgosRsBeUm */ }

unsigned char AlgoSRS_GetnRegelsatzMetadata(const void *pData, short size, char names[5][18])
{
    if (!pData || size <= 0) return 0;
    if (names) strcpy(names[0], "FE/NF");
    return 1;
}

int AlgoSRS_SetKalData(const void *p, short size)
{
    if (!p || size != KORRKAL_SIZE) return 0;
    memcpy(g_kal.raw, p, KORRKAL_SIZE);
    return 1;
}

int AlgoSRS_SetAlgFileData(const void *pData, short size, short iRegelsatz, unsigned int kartenId, int bForceInitAppData, void *usr)
{
    if (!pData || size <= 0 || iRegelsatz != 0) return 0;
    AlgoSRS_GetProbeHeadData(pData, (unsigned short)size);
    if (bForceInitAppData) {
        memset(&g_appl, 0, sizeof g_appl);
        g_appl.innenlochfaktor = g_appl.betaDichtefaktor = 1.0f;
        g_appl.gruppeFestgezurrt = -1;
        g_appl.luftwertuebernahme = 1; /* LuftMode.Normal */
    }
    g_algLoaded = 1;
    return 1;
}

/* ---- application data ---- */
float AlgoSRS_GetApplOffset(void) { return g_appl.offset; }
float AlgoSRS_ApplGet_LeiterplattenDicke(void) { return g_appl.leiterplattenDicke; }
float AlgoSRS_ApplGet_Innenlochfaktor(void) { return g_appl.innenlochfaktor; }
float AlgoSRS_ApplGet_KruemmungDurchmesser(void) { return g_appl.kruemmungDurchmesser; }
float AlgoSRS_ApplGet_BetaDichtefaktor(void) { return g_appl.betaDichtefaktor; }
unsigned char AlgoSRS_ApplGet_MatIndex(void) { return g_appl.matIndex; }
unsigned char AlgoSRS_ApplGet_bTemperaturkorrektur(void) { return g_appl.bTemperaturkorrektur; }
unsigned char AlgoSRS_ApplGet_bKruemmungsKorrektur(void) { return g_appl.bKruemmungsKorrektur; }
int AlgoSRS_ApplGet_GruppeFestgezurrt(void) { return g_appl.gruppeFestgezurrt; }
int AlgoSRS_ApplGet_Luftwertuebernahme(void) { return g_appl.luftwertuebernahme; }
float AlgoSRS_ApplGet_Dickenkorrektur(void) { return g_appl.dickenkorrektur; }
unsigned char AlgoSRS_ApplGet_bDickenkorrektur(void) { return g_appl.bDickenkorrektur; }

void AlgoSRS_SetApplOffset(float v) { g_appl.offset = v; }
void AlgoSRS_ApplSet_LeiterplattenpDicke(float v) { g_appl.leiterplattenDicke = v; }
void AlgoSRS_ApplSet_Innenlochfaktor(float v) { g_appl.innenlochfaktor = v; }
void AlgoSRS_ApplSet_KruemmungDurchmesser(float v) { g_appl.kruemmungDurchmesser = v; }
void AlgoSRS_ApplSet_BetaDichtefaktor(float v) { g_appl.betaDichtefaktor = v; }
void AlgoSRS_ApplSet_MatIndex(unsigned char v) { g_appl.matIndex = v; }
void AlgoSRS_ApplSet_bTemperaturkorrektur(unsigned char v) { g_appl.bTemperaturkorrektur = v; }
void AlgoSRS_ApplSet_bKruemmungsKorrektur(unsigned char v) { g_appl.bKruemmungsKorrektur = v; }
void AlgoSRS_ApplSet_GruppeFestgezurrt(int v) { g_appl.gruppeFestgezurrt = v; }
void AlgoSRS_ApplSet_Luftwertuebernahme(int v) { g_appl.luftwertuebernahme = v; }
void AlgoSRS_ApplSet_Dickenkorrektur(float v) { g_appl.dickenkorrektur = v; }
void AlgoSRS_ApplSet_bDickenkorrektur(unsigned char v) { g_appl.bDickenkorrektur = v; }

/* ---- measurement ---- */
int AlgoSRS_Calc(const int *x, const int *xLuft, double T, double *xn, double *d, double *k, double *a, int *msg)
{
    double X, r = signal(x, xLuft, &X);
    int g, group = X >= 0 ? 0 : 1;
    if (xn) memset(xn, 0, 5 * sizeof *xn);
    if (d) memset(d, 0, 5 * sizeof *d);
    if (k) memset(k, 0, 5 * sizeof *k);
    if (a) memset(a, 0, 5 * sizeof *a);
    if (!g_algLoaded || r < SIGNAL_MIN) {
        *msg = g_algLoaded ? CALC_XN_EX0XS0 : CALC_RULE_UNKNOWN;
        return -1;
    }
    for (g = 0; g < NGROUPS; g++) {
        double dg = fOf(&g_kal, g) * uncalibrated(&g_kal, g, r);
        if (xn) xn[g] = r / r0Of(&g_kal, g);
        if (d) d[g] = dg > 0 ? dg : 0;
        if (a && g == group) a[g] = dg > 0 ? dg : 0;
    }
    *msg = CALC_OK;
    return group;
}

unsigned char GetTrackingParameters(const void *pData, short size, short *stable, short *movement, short *correction,
    unsigned char *stableCountTarget, unsigned char *stableCountAir, float *rotationAngle, short *factorX, short *factorY)
{
    stable[0] = stable[1] = 100;
    movement[0] = movement[1] = 200;
    correction[0] = correction[1] = 100;
    *stableCountTarget = *stableCountAir = 3;
    *rotationAngle = 0.0f;
    *factorX = *factorY = 1;
    return pData && size > 0;
}

/* ---- normalization: Start 102, Next 104 (or 103 without signal), End stores r0 ---- */
typedef struct { unsigned char aufSchicht; void *usr; int group, state; KorrKal work; } Normalization;

void *CreateNormalization(unsigned char bNormierungAufSchicht, void *usr)
{
    Normalization *n = calloc(1, sizeof *n);
    n->aufSchicht = bNormierungAufSchicht;
    n->usr = usr;
    return n;
}

void DisposeNormalization(void *obj) { free(obj); }

int StartNormalization(void *obj, short gruppe)
{
    Normalization *n = obj;
    n->group = gruppe;
    n->work = g_kal;
    return n->state = gruppe >= 0 && gruppe < NGROUPS ? NORM_STEP : NORM_ERROR;
}

int NextNormalization(void *obj, const int *x, const int *xLuft, double T)
{
    Normalization *n = obj;
    double r = signal(x, xLuft, NULL);
    if (n->state != NORM_STEP) return n->state;
    if (r < SIGNAL_MIN) return n->state = NORM_ERROR;
    n->work.grp[n->group].r0 = r;
    return n->state = NORM_ENDE;
}

unsigned char EndNormalization(void *obj)
{
    Normalization *n = obj;
    return endKal(&n->state, NORM_ENDE, &n->work, n->usr);
}

unsigned char GetInfoNormalization(void *obj, unsigned char *bHasNormierungAufSchicht, unsigned char *bMesseLuft,
    unsigned char *bIsNormiert, short *nNorm, short *nX, short *nXn, short *nD, short *nK, short *nA, int *anzeigeArt,
    short *nGruppen, short *nStep, short *nNormierungswerte)
{
    Normalization *n = obj;
    int g;
    for (g = 0; g < 5; g++) {
        int used = g < NGROUPS, normiert = used && g_kal.grp[g].r0 > 0;
        bHasNormierungAufSchicht[g] = used && n->aufSchicht;
        bMesseLuft[g] = 0;
        bIsNormiert[g] = (unsigned char)normiert;
        anzeigeArt[g] = 104; /* NormA */
        nStep[g] = (short)used;
        nNormierungswerte[g] = (short)normiert;
    }
    *nNorm = 1; *nX = 4; *nXn = NGROUPS; *nD = NGROUPS; *nK = 0; *nA = NGROUPS;
    *nGruppen = NGROUPS;
    return 1;
}

unsigned char CheckNormalization(void *obj, const int *x, const int *xLuft, short dualMode) { return signal(x, xLuft, NULL) < SIGNAL_MIN; }
unsigned char ResetCheckNormalization(void *obj) { return 1; }

/* ---- calibration: Start 200; Next without standard (the base) 201; per foil 206, the last (nStep) 208; error 207 ---- */
typedef struct {
    unsigned char needsTempKorr, isDuplex;
    void *usr;
    int group, state, error, nFoils;
    double su, uu;
    KorrKal work;
} Calibration;

void *CreateCalibration(unsigned char bNeedsTempKorr, unsigned char bIsDuplex, unsigned char bSkipNorm, void *usr)
{
    Calibration *c = calloc(1, sizeof *c);
    c->needsTempKorr = bNeedsTempKorr;
    c->isDuplex = bIsDuplex;
    c->usr = usr;
    return c;
}

void DisposeCalibration(void *obj) { free(obj); }

static int calError(Calibration *c, int error)
{
    c->error = error;
    return c->state = KAL_ERROR;
}

int StartCalibration(void *obj, short gruppe)
{
    Calibration *c = obj;
    c->group = gruppe;
    c->work = g_kal;
    c->nFoils = 0;
    c->su = c->uu = 0;
    c->error = KALERROR_OK;
    if (gruppe < 0 || gruppe >= NGROUPS) return calError(c, KALERROR_NOT_AVAILABLE);
    return c->state = KAL_GETKAL;
}

int NextCalibration(void *obj, const int *x, const int *xLuft, double std, double T, short iKalibrierung, short nStep, unsigned char bNeedsTempKorr)
{
    Calibration *c = obj;
    GroupKal *gk = &c->work.grp[c->group];
    double r = signal(x, xLuft, NULL), u;
    if (c->state != KAL_GETKAL && c->state != KAL_GETNSTD && c->state != KAL_STEP) return c->state;
    if (std <= 0) {                       /* base step: zeros skip it, a signal sets the zero */
        if (r >= SIGNAL_MIN) gk->r0 = r;
        return c->state = KAL_GETNSTD;
    }
    if (r < SIGNAL_MIN) return calError(c, KALERROR_UNKNOWN);
    u = uncalibrated(&c->work, c->group, r);
    if (u <= 0) return calError(c, KALERROR_KLEIN);
    c->su += std * u;
    c->uu += u * u;
    gk->f = c->su / c->uu;
    gk->nStd = ++c->nFoils;
    return c->state = c->nFoils >= nStep ? KAL_ENDE : KAL_STEP;
}

unsigned char EndCalibration(void *obj)
{
    Calibration *c = obj;
    return endKal(&c->state, KAL_ENDE, &c->work, c->usr);
}

unsigned char GetInfoCalibration(void *obj, unsigned char *bNeedsTempKorr, unsigned char *bDuplexSpezial, unsigned char *bIsDuplex,
    unsigned char *bIsKalibriert, short *nKorrkal, short *nX, short *nXn, short *nD, short *nK, short *nA, int *anzeigeArt,
    short *nGruppen, short *maxStd, short *anzeigeNachkommaFix, short *nKalibrierungswerte)
{
    Calibration *c = obj;
    int g;
    *bNeedsTempKorr = c->needsTempKorr;
    *bDuplexSpezial = 0;
    *bIsDuplex = c->isDuplex;
    for (g = 0; g < 5; g++) {
        int used = g < NGROUPS;
        bIsKalibriert[g] = used && g_kal.grp[g].f > 0;
        anzeigeArt[g] = 104; /* KalA */
        maxStd[g] = used ? 2 : 0;
        anzeigeNachkommaFix[g] = used ? 1 : 0;
        nKalibrierungswerte[g] = used ? (short)g_kal.grp[g].nStd : 0;
    }
    *nKorrkal = 1; *nX = 4; *nXn = NGROUPS; *nD = NGROUPS; *nK = 0; *nA = NGROUPS;
    *nGruppen = NGROUPS;
    return 1;
}

int DeleteCalibration(void *obj, unsigned char iKalibrierung, int iGruppe)
{
    Calibration *c = obj;
    if (iGruppe < 0 || iGruppe >= NGROUPS) return KALERROR_NOT_AVAILABLE;
    g_kal.grp[iGruppe].f = 0;
    g_kal.grp[iGruppe].nStd = 0;
    writeKal(c->usr);
    return KALERROR_OK;
}

int DeleteAllCalibration(void *obj)
{
    int g;
    for (g = 0; g < NGROUPS; g++) DeleteCalibration(obj, 0, g);
    return KALERROR_OK;
}

unsigned char CalCheckNormalization(void *obj, const int *x, const int *xLuft, short dualMode) { return signal(x, xLuft, NULL) < SIGNAL_MIN; }
unsigned char CalResetCheckNormalization(void *obj) { return 1; }
int ErrorCode(void *obj) { return ((Calibration *)obj)->error; }
