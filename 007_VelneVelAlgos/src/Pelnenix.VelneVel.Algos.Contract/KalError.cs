namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Every member has an explicit value, so reordering them changes nothing. Only KALERROR_OK is
    /// zero and only KALERROR_PUNKTWOLKE is positive. A test for below zero misses PUNKTWOLKE,
    /// while a test for not OK catches it.
    /// </summary>
    public enum KalError
    {
        /// <summary>
        /// The one positive code, declared ahead of OK. By its comment it flags events with long
        /// run times rather than a failed calibration.
        /// </summary>
        KALERROR_PUNKTWOLKE = 1,     /* Events mit langen Durchlaufzeiten */
		KALERROR_OK = 0,				/* Kalibrierung in Ordnung */
        KALERROR_STETIGKEIT = -1,       /* Stetigkeit nicht eingehalten */
        KALERROR_NOT_AVAILABLE = -2,    /* Daten nicht vorhanden 
                                           => verwendete Sonde nicht passend zu RuleSet */
        KALERROR_KLEIN = -3,            /* auf Schicht normiert aber unterhalb der Schicht gemessen */
        KALERROR_GROSS = -4,            /* (für duSpecial = normierung fehlte */
        KALERROR_UNKNOWN = -5,          /* es konnte keine passende Messung gefunden werden */
        KALERROR_INTERNAL = -6,         /* Fehler im Algo ??? */
        KALERROR_STOREKALDATA = -7,     /* alle Messdaten innerhalb der Toleranz ungleich 0*/
        KALERROR_STOREPROBEDATA = -8,   /* die Gruppe lässt sich nicht verändern */
        KALERROR_NOPROBE = -9,          /* es ist keine Sonde mit korrektem RegelSatz angeschlossen */
        KALERROR_INIT = -10,            /* es ist die NCAL / RCAL -Source am Eingang angeschlossen, Kanal-A ist okay, aber Kanal-B liefert Im Aa < 1e-5 */
        KALERROR_CANNOTSKIPNORM = -11,  /* a) die Nummer des gemeinsamen Normierungsvektors für k1..k5 ist suspekt (negativ) - dann ist ein normales Skipnorm = TRUE nicht belegbar
                                           b) Status 1en Normierung = TRUE, aber nNormierungswerte1[0] == 0  (und nNormierungswerteAlle[0] == 0) - dann sind die Normierungswerte k1..k5 nicht belegt.
                                         */
    }
}
