/*
 * Wraps the native CLib_Android calculation library behind ICalculationService. It marshals
 * managed byte arrays, lists and tuples into unmanaged buffers or fixed-size arrays, calls the
 * imported function, and copies the results back. Most wrappers follow one sequence:
 * CreateUnmanagedData copies the input into HGlobal memory, the native function runs, and
 * FreeUnmanagedData releases the buffer before the result is returned. The constructor registers
 * static managed callbacks with the library; during SetAlgFileData, SchreibeInKalCb finds the
 * caller's AlgosCallbackInfo through a GCHandle passed as user data. SetAlgFileData also moves
 * application settings between an IAlgosAppData object and the library, in the direction chosen by
 * bForceInitAppData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract.Logging;

// ReSharper disable InconsistentNaming

namespace Pelnenix.VelneVel.Algos
{
    public class CalculationService : ICalculationService
    {
        #region Public Constants

        /// <summary>
        /// Fixed slot counts for the arrays exchanged with AlgoSRS_Calc. Calc sends at most
        /// AlgosMaxX count-rate pairs and allocates the xn and k output arrays with AlgosMaxXn and
        /// AlgosMaxK elements.
        /// </summary>
        public const int AlgosMaxX = 5;
        public const int AlgosMaxXn = 5;
        public const int AlgosMaxK = 5;

        #endregion

        #region Private Constants

        /// <summary>
        /// AlgosMaxD and AlgosMaxA size the d and a output arrays in Calc. AlgosMaxRegelsaetze and
        /// MaxRegelsatzNameLen give the rows and columns of the name buffer in
        /// GetnRegelsatzMetadata.
        /// </summary>
        private const int AlgosMaxD = 5;
        private const int AlgosMaxA = 5;
        private const int AlgosMaxRegelsaetze = 5;
        private const int MaxRegelsatzNameLen = 18;

        #endregion

        #region Delegates

        /// <summary>
        /// Managed signatures of the callbacks handed to the native library; the runtime builds the
        /// native function pointers from these parameter lists.
        /// </summary>
        private delegate bool SchreibeCbDelegate(int zielRelativZuNull, short size, IntPtr source, IntPtr pUsrData);

        private delegate bool SetMagnaSignifikantCbDelegate(int Schwelle, IntPtr pUsrData);

        private delegate void DebugWriteLineCbDelegate(string text);

        /// <summary>
        /// Keeping the delegates in static readonly fields keeps them reachable for the life of the
        /// process. A delegate passed to native code only as a temporary could be collected while
        /// the library still holds its function pointer.
        /// </summary>
        private static readonly SchreibeCbDelegate SchreibeInSondeCbInstance = SchreibeInSondeCb;
        private static readonly SchreibeCbDelegate SchreibeInKalCbInstance = SchreibeInKalCb;
        private static readonly SetMagnaSignifikantCbDelegate SetMagnaSignifikantCbInstance = SetMagnaSignifikantCb;
        private static readonly DebugWriteLineCbDelegate DebugWriteLineCbInstance = DebugWriteLineCb;

        #endregion

        #region Ctor

        /// <summary>
        /// Each new instance registers the same four static delegates again, so the registration is
        /// process-wide rather than tied to this object.
        /// </summary>
        public CalculationService()
        {
            // An exception from loading the library or from a registration call is logged and
            // swallowed, so construction succeeds even when no callback was registered.
            try
            {
                RegisterSchreibeInSondeCB(SchreibeInSondeCbInstance);
                RegisterSchreibeInKalCB(SchreibeInKalCbInstance);
                RegisterSetMagnaSignifikantCB(SetMagnaSignifikantCbInstance);
                RegisterDebugWriteLineCB(DebugWriteLineCbInstance);
            }
            catch (Exception ex)
            {
                LogManager.TrackError(ex);
            }
        }

        #endregion

        #region RegisterCB

        [DllImport("CLib_Android")]
        private static extern void RegisterSchreibeInSondeCB(SchreibeCbDelegate cbDelegate);

        [DllImport("CLib_Android")]
        private static extern void RegisterSchreibeInKalCB(SchreibeCbDelegate cbDelegate);

        [DllImport("CLib_Android")]
        private static extern void RegisterSetMagnaSignifikantCB(SetMagnaSignifikantCbDelegate cbDelegate);

        [DllImport("CLib_Android")]
        private static extern void RegisterDebugWriteLineCB(DebugWriteLineCbDelegate cbDelegate);

        #endregion

        #region Callbacks

        /// <summary>
        /// Text the library sends through the debug callback goes to the console output.
        /// </summary>
        private static void DebugWriteLineCb(string text)
        {
            Console.WriteLine(text);
        }

        private static bool SetMagnaSignifikantCb(int Schwelle, IntPtr pUsrData)
        {
            return true;
        }

        /// <summary>
        /// Callback-Methode (Wrapper)
        /// </summary>
        /// <param name="zielRelativZuNull">Zielposition zum Start des Arrays</param>
        /// <param name="size">Größe der Daten in 'source'</param>
        /// <param name="source">Zeiger auf die Quelldaten</param>
        /// <param name="pUsrData">Zusätzliche User-Daten</param>
        private static bool SchreibeInSondeCb(int zielRelativZuNull, short size, IntPtr source, IntPtr pUsrData)
        {
            LogManager.DebugWriteLine("********** SchreibeInSondeCb");

            throw new NotImplementedException();
        }

        /// <summary>
        /// Callback-Methode (Wrapper)
        /// </summary>
        /// <param name="zielRelativZuNull">Zielposition zum Start des Arrays</param>
        /// <param name="size">Größe der Daten in 'source'</param>
        /// <param name="sourcePtr">Zeiger auf die Quelldaten</param>
        /// <param name="pUsrData">Zusätzliche User-Daten</param>
        /// <remarks>
        /// Diese Methode leitet den Aufruf an die WriteToCalFunction des in 'pUsrData' referenzierten AlgosCallbackInfo weiter.
        /// </remarks>
        private static bool SchreibeInKalCb(
            int zielRelativZuNull, short size, IntPtr sourcePtr, IntPtr pUsrData)
        {
            // The selector picks WriteToCalFunction from the AlgosCallbackInfo that CallCallback
            // recovers from pUsrData.
            return CallCallback(zielRelativZuNull, size, sourcePtr, pUsrData, (c => c.WriteToCalFunction));
        }

        /// <summary>
        /// Shared dispatcher for write callbacks. It resolves the GCHandle in pUsrData, copies
        /// bytes from the native source into a managed array, and hands them to the function chosen
        /// by ac.
        /// </summary>
        private static bool CallCallback(
            int zielRelativZuNull, short size, IntPtr sourcePtr, IntPtr pUsrData, Func<AlgosCallbackInfo, Func<int, int, byte[], bool>> ac)
        {
            // A zero pointer raises ArgumentNullException here, inside a callback that is invoked
            // from native code.
            if (pUsrData == IntPtr.Zero)
                throw new ArgumentNullException(nameof(pUsrData));

            if (sourcePtr == IntPtr.Zero)
                throw new ArgumentNullException(nameof(sourcePtr));

            if (pUsrData != IntPtr.Zero && sourcePtr != IntPtr.Zero)
            {
                // The handle target must be an AlgosCallbackInfo. Any other target, or a selector
                // or function that yields null, makes the callback return false.
                if (GCHandle.FromIntPtr(pUsrData).Target is AlgosCallbackInfo c)
                {
                    // The buffer is zielRelativZuNull plus size bytes long and is filled from the
                    // start of sourcePtr. Example: zielRelativZuNull 4 and size 2 copy 6 bytes,
                    // and the function receives (4, 2, buffer) with all 6 bytes.
                    byte[] source = new byte[zielRelativZuNull + size];
                    Marshal.Copy(sourcePtr, source, 0, source.Length);

                    return ac(c)?.Invoke(zielRelativZuNull, size, source) ?? false;
                }
            }
            return false;
        }

        #endregion

        #region AlgoSRS DLL Calls

        #region AlgoSData

        /// <summary>
        /// The returned pointer refers to native memory; nothing in this class copies or frees it.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern IntPtr AlgoSRS_GetAlgoSData();

        /// <remarks>AlgoSData is implemented in AlgoS.h</remarks>
        public IntPtr GetAlgosData()
        {
            // RS->AlgoS->GetAlgoSData
            return AlgoSRS_GetAlgoSData();
        }

        [DllImport("CLib_Android")]
        private static extern IntPtr AlgoSRS_GetProbeHeadData(IntPtr pData, ushort sizeData);

        /// <summary>
        /// The EEPROM bytes are copied to native memory and freed right after the call, with their
        /// size passed as ushort. A null eeprom sends a zero pointer and size 0. The returned
        /// pointer is native memory that this method neither copies nor frees.
        /// </summary>
        public IntPtr GetProbeHeadData(byte[] eeprom)
        {
            // Alloc unmanaged data
            var sizeData = CreateUnmanagedData(eeprom, out IntPtr pData);

            // AlgoSRS_GetProbeHeadData
            var ret = AlgoSRS_GetProbeHeadData(pData, (ushort)sizeData);

            // Free unmanaged data
            FreeUnmanagedData(pData);

            // Erg.
            return ret;
        }

        /// <summary>
        /// Returns the library's pointer as is, without taking ownership of the memory behind it.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern IntPtr AlgoSRS_GetProbeHead();

        public IntPtr GetProbeHead()
        {
            // AlgoSRS_GetProbeHead
            return AlgoSRS_GetProbeHead();
        }

        #endregion

        #region CheckAlgFileData

        /// <summary>
        /// CheckAlgFileData uses the same copy, call and free sequence. A null array sends a zero
        /// pointer and size 0 to the check.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern AlgosRsCheckAlgFile AlgoSRS_CheckAlgFileData(IntPtr pData, short sizeData);

        /// <remarks>CheckAlgFileDataStatus is implemented in "EEPRomStruct.h"</remarks>
        public AlgosRsCheckAlgFile CheckAlgFileData(byte[] pData)
        {
            // Alloc unmanaged data
            short sizeData = CreateUnmanagedData(pData, out var pDaten);

            // AlgoSRS_CheckAlgFileData
            var ret = AlgoSRS_CheckAlgFileData(pDaten, sizeData);

            // Free unmanaged data
            FreeUnmanagedData(pDaten);

            // Erg.
            return ret;
        }

        #endregion

        #region GetKorrKalMinMaxNum

        /// <summary>
        /// The native short size is widened to int by the public wrapper.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern short AlgoSRS_GetKorrKalDataSize();

        /// <remarks>GetKorrKalDataSize is implemented in "AlgsOprtn.cpp"</remarks>
        public int GetKorrKalDataSize()
        {
            // KorrKalData
            return AlgoSRS_GetKorrKalDataSize();
        }

        [DllImport("CLib_Android")]
        private static extern Basiseinheit AlgoSRS_GetBasisMasseinheit();

        /// <remarks>GetEinheit is implemented in "EEPRomStruct.h"</remarks>
        public Basiseinheit GetBasisMasseinheit()
        {
            return AlgoSRS_GetBasisMasseinheit();
        }

        /// <summary>
        /// The library writes into a caller-allocated two-dimensional char buffer. The [In, Out]
        /// attribute copies the written chars back into the managed array after the call.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern byte AlgoSRS_GetnRegelsatzMetadata(IntPtr pData, short sizeData, [In, Out] char[,] regelsatznamen);
        
        /// <remarks>GetnRegelsatzMetadata is implemented in "RegelsatzStruct.cpp"</remarks>
        public int GetnRegelsatzMetadata(byte[] eeprom, out IEnumerable<string> regelsatznamen)
        {
            // The buffer is fixed at AlgosMaxRegelsaetze rows of MaxRegelsatzNameLen chars,
            // independent of the EEPROM content.
            var regelsatznamenArr = new char[AlgosMaxRegelsaetze, MaxRegelsatzNameLen];
            var sizeData = CreateUnmanagedData(eeprom, out var pDaten);
            var nRegelsatzMetadata = AlgoSRS_GetnRegelsatzMetadata(pDaten, sizeData, regelsatznamenArr);
            FreeUnmanagedData(pDaten);

            // Convert to strings
            var lstNames = new List<string>();
            // Only rows below both the row limit and the returned count are converted. A count of
            // 7 still yields 5 names, while the method returns 7.
            for (int i = 0; i < AlgosMaxRegelsaetze && i < nRegelsatzMetadata; i++)
            {
                var name = "";
                // Each name ends at the first NUL char or after MaxRegelsatzNameLen chars,
                // whichever comes first. A row that starts with NUL gives an empty string.
                for (int x = 0; x < MaxRegelsatzNameLen; x++)
                {
                    if (regelsatznamenArr[i, x] == (char)0)
                        break; // Nullterminiert

                    name += regelsatznamenArr[i, x].ToString();
                }
                lstNames.Add(name);
            }
            regelsatznamen = lstNames;

            // Erg.
            return nRegelsatzMetadata;
        }
        #endregion

        #region SetKalData

        /// <summary>
        /// The correction calibration bytes are copied, passed to the library and freed before the
        /// native bool result is returned.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern bool AlgoSRS_SetKalData(IntPtr pKorrKalData, short sizeKorrKalData);

        /// <remarks>SetKalData is implemented in "AlgoS.cpp"</remarks>
        public bool SetKalData(byte[] pKorrKalData)
        {
            // Alloc unmanaged data
            var korrKalDataSize = CreateUnmanagedData(pKorrKalData, out var korrKalData);

            // AlgoSRS_SetKalData
            var ret = AlgoSRS_SetKalData(korrKalData, korrKalDataSize);

            // Free unmanaged data
            FreeUnmanagedData(korrKalData);

            // Erg.
            return ret;
        }

        #endregion

        #region SetAlgFileData

        /// <summary>
        /// Receives the algorithm file bytes, the rule set index, a card ID, the force flag and a
        /// user-data pointer. CallCallback expects that pointer as pUsrData, in the form of a
        /// GCHandle pointer.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern bool AlgoSRS_SetAlgFileData(IntPtr pData, short sizeData, short iRegelsatz, uint kartenID, bool bForceInitAppData, IntPtr pUsrData);

       
        /// <summary>
        /// Getters for the application settings held by the library. SetAlgFileData reads them into
        /// IAlgosAppData when bForceInitAppData is set, and counts any nonzero byte flag as true.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern float AlgoSRS_GetApplOffset();

        [DllImport("CLib_Android")]
        private static extern float AlgoSRS_ApplGet_LeiterplattenDicke();

        [DllImport("CLib_Android")]
        private static extern float AlgoSRS_ApplGet_Innenlochfaktor();

        [DllImport("CLib_Android")]
        private static extern float AlgoSRS_ApplGet_KruemmungDurchmesser();

        [DllImport("CLib_Android")]
        private static extern float AlgoSRS_ApplGet_BetaDichtefaktor();

        [DllImport("CLib_Android")]
        private static extern byte AlgoSRS_ApplGet_MatIndex();

        [DllImport("CLib_Android")]
        private static extern byte AlgoSRS_ApplGet_bTemperaturkorrektur();

        [DllImport("CLib_Android")]
        private static extern byte AlgoSRS_ApplGet_bKruemmungsKorrektur();

        [DllImport("CLib_Android")]
        private static extern int AlgoSRS_ApplGet_GruppeFestgezurrt();

        [DllImport("CLib_Android")]
        private static extern int AlgoSRS_ApplGet_Luftwertuebernahme();

        [DllImport("CLib_Android")]
        private static extern float AlgoSRS_ApplGet_Dickenkorrektur();

        [DllImport("CLib_Android")]
        private static extern byte AlgoSRS_ApplGet_bDickenkorrektur();


        /// <summary>
        /// Matching setters. SetAlgFileData pushes the IAlgosAppData values through them when
        /// bForceInitAppData is false, encoding booleans as 1 or 0.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_SetApplOffset(float offset);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_LeiterplattenpDicke(float d);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_Innenlochfaktor(float f);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_KruemmungDurchmesser(float d);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_BetaDichtefaktor(float f);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_MatIndex(byte i);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_bTemperaturkorrektur(byte b);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_bKruemmungsKorrektur(byte b);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_GruppeFestgezurrt(int iGruppe);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_Luftwertuebernahme(int mode);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_Dickenkorrektur(float dicke);

        [DllImport("CLib_Android")]
        private static extern void AlgoSRS_ApplSet_bDickenkorrektur(byte b);

        /// <remarks>SetAlgFileData is implemented in "AlgoS.cpp"</remarks>
        public bool SetAlgFileData(byte[] pData, short iRegelsatz, IAlgosAppData appData, uint kartenID, bool bForceInitAppData, AlgosCallbackInfo algosCallbackInfo)
        {
            // Forcing initialisation requires callback info, and app data is required in every
            // case. Both checks return false before any memory or handle is allocated.
            if (bForceInitAppData && algosCallbackInfo == null)
                return false;
            if (appData == null)
                return false;

            // Alloc unmanaged data
            short sizeData = CreateUnmanagedData(pData, out IntPtr pUsrData);
            // A default GCHandle is not allocated, so the IsAllocated check further down skips
            // Free when no callback info was given.
            GCHandle obj = new GCHandle();
            IntPtr pAcqJobAdminEx;
            if (algosCallbackInfo != null)
            {
                // The handle keeps algosCallbackInfo reachable and turns it into an IntPtr, which
                // CallCallback converts back with GCHandle.FromIntPtr. Here the local pUsrData
                // holds the copied file data, while pAcqJobAdminEx carries this handle.
                obj = GCHandle.Alloc(algosCallbackInfo);
                // The handle is freed as soon as the native call returns, so only callbacks made
                // during that call can resolve it.
                pAcqJobAdminEx = GCHandle.ToIntPtr(obj);
            }
            else
            {
                pAcqJobAdminEx = IntPtr.Zero;
            }

            // AlgoSRS_SetAlgFileData
            var ret = AlgoSRS_SetAlgFileData(pUsrData, sizeData, iRegelsatz, kartenID, bForceInitAppData, pAcqJobAdminEx);

            // Free unmanaged data
            FreeUnmanagedData(pUsrData);

            // Free handle
            if (obj.IsAllocated)
                obj.Free();

            // With the force flag, the library's settings after loading are copied into appData.
            // Without it, appData's values are written to the library after the file has been
            // loaded. In both paths ret is the result of the load itself.
            if (bForceInitAppData)
            {
                // CTemporaryInstanceData update
                appData.Offset = AlgoSRS_GetApplOffset();
                appData.LeiterplattenDicke = AlgoSRS_ApplGet_LeiterplattenDicke();
                appData.Innenlochfaktor = AlgoSRS_ApplGet_Innenlochfaktor();
                appData.KruemmungDurchmesser = AlgoSRS_ApplGet_KruemmungDurchmesser();
                appData.BetaDichtefaktor = AlgoSRS_ApplGet_BetaDichtefaktor();
                appData.MatIndex = AlgoSRS_ApplGet_MatIndex();
                appData.Temperaturkorrektur = AlgoSRS_ApplGet_bTemperaturkorrektur() != 0;
                appData.KruemmungsKorrektur = AlgoSRS_ApplGet_bKruemmungsKorrektur() != 0;
                appData.GruppeFestgezurrt = AlgoSRS_ApplGet_GruppeFestgezurrt();
                // The native integer is cast straight to LuftMode, so a value outside the named
                // members is kept as an unnamed enum value.
                appData.Luftwertuebernahme = (LuftMode)AlgoSRS_ApplGet_Luftwertuebernahme();
                appData.DickenkorrekturWert = AlgoSRS_ApplGet_Dickenkorrektur();
                appData.Dickenkorrektur = AlgoSRS_ApplGet_bDickenkorrektur() != 0;

                return ret;
            }

            // CTemporaryInstanceData setzen
            AlgoSRS_SetApplOffset(appData.Offset);
            AlgoSRS_ApplSet_LeiterplattenpDicke(appData.LeiterplattenDicke);
            AlgoSRS_ApplSet_Innenlochfaktor(appData.Innenlochfaktor);
            AlgoSRS_ApplSet_KruemmungDurchmesser(appData.KruemmungDurchmesser);
            AlgoSRS_ApplSet_BetaDichtefaktor(appData.BetaDichtefaktor);
            AlgoSRS_ApplSet_MatIndex(appData.MatIndex);
            AlgoSRS_ApplSet_bTemperaturkorrektur(appData.Temperaturkorrektur ? (byte)1 : (byte)0);
            AlgoSRS_ApplSet_bKruemmungsKorrektur(appData.KruemmungsKorrektur ? (byte)1 : (byte)0);
            AlgoSRS_ApplSet_GruppeFestgezurrt(appData.GruppeFestgezurrt);
            // The enum goes out as its underlying integer, mirroring the cast used when reading it
            // back.
            AlgoSRS_ApplSet_Luftwertuebernahme((int)appData.Luftwertuebernahme);
            AlgoSRS_ApplSet_Dickenkorrektur(appData.DickenkorrekturWert);
            AlgoSRS_ApplSet_bDickenkorrektur(appData.Dickenkorrektur ? (byte)1 : (byte)0);

            // Erg.
            return ret;
        }
        #endregion

        #region Calc
        /// <summary>
        /// Takes count rates and air values as int arrays of AlgosMaxX entries and fills the double
        /// output arrays. Calc passes null for each output the caller did not request.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern int AlgoSRS_Calc([In] int[] x, [In] int[] xLuft, double temperatur, double[] xn, double[] d, double[] k, double[] a, out AlgoSrsCalcMsg errorStatus);

        /// <remarks>Calc is implemented in "AlgoS.cpp"</remarks>
        public int Calc(IEnumerable<Tuple<int, int>> countratesWithAirValue, double temperatur, List<double> xnList, List<double> dList, List<double> kList, List<double> aList, out AlgoSrsCalcMsg errorStatus)
        {
            // An output array is created only when the caller supplies a list. A null list sends a
            // null array, and that output is dropped.
            var xn = xnList == null ? null : new double[AlgosMaxXn];
            var d = dList == null ? null : new double[AlgosMaxD];
            var k = kList == null ? null : new double[AlgosMaxK];
            var a = aList == null ? null : new double[AlgosMaxA];

            // Param: x
            var xArr = new int[AlgosMaxX];
            var xLuftArr = new int[AlgosMaxX];
            int i = 0;
            // Each tuple supplies a count rate (Item1) and its air value (Item2) at the same
            // index. Unused slots stay zero: three tuples fill indices 0 to 2 and leave 3 and 4 at
            // 0.
            foreach (var item in countratesWithAirValue)
            {
                xArr[i] = item.Item1;
                xLuftArr[i] = item.Item2;
                i++;
                // Breaking right after the increment stops at exactly AlgosMaxX pairs, so the rest
                // of the sequence is not enumerated.
                if (i >= AlgosMaxX) break;
            }

            // AlgoSRS_Calc
            var ret = AlgoSRS_Calc(xArr, xLuftArr, temperatur, xn, d, k, a, out errorStatus);

            // Out param xn
            TransferArrayIntoList(xnList, xn);

            // Out param d
            TransferArrayIntoList(dList, d);

            // Out param k
            TransferArrayIntoList(kList, k);

            // Out param a
            TransferArrayIntoList(aList, a);
            // Each supplied list now holds every entry of its array, five per output, however many
            // input pairs were given.
            return ret;
        }

        #endregion

        #region GetTrackingParameters
        /// <summary>
        /// The three threshold arrays are caller-allocated, and the scalar out parameters are
        /// written by the library.
        /// </summary>
        [DllImport("CLib_Android")]
        private static extern byte GetTrackingParameters(IntPtr pData, short sizeData, short[] stableThreshold, short[] movementThreshold, short[] correctionThreshold, out byte stableCountTarget, out byte stableCountAir, out float rotationAngle, out short factorX, out short factorY);

        /// <remarks>GetTrackingParameters is implemented in "TrackingParameterStruct.cpp"</remarks>
        public void GetTrackingParameters(byte[] probeData, out IEnumerable<short> stableThreshold, out IEnumerable<short> movementThreshold, out IEnumerable<short> correctionThreshold, out byte stableCountTarget, out byte stableCountAir, out float rotationAngle, out short factorX, out short factorY)
        {
            LogManager.DebugWriteLine($"{this}.GetTrackingParameters() called");

            // Each threshold array holds two elements on the native path.
            short[] stableThresholdArr = new short[2];
            short[] movementThresholdArr = new short[2];
            short[] correctionThresholdArr = new short[2];

            // GetTrackingParameters
            var sizeData = CreateUnmanagedData(probeData, out var pDaten);
            LogManager.DebugWriteLine($"{this}.CreateUnmanagedData() called");
            var ret = GetTrackingParameters(pDaten, sizeData, stableThresholdArr, movementThresholdArr, correctionThresholdArr, out stableCountTarget, out stableCountAir, out rotationAngle, out factorX, out factorY);
            // A nonzero result takes the arrays as filled. A zero result replaces the thresholds
            // with one-element defaults and sets both stable counts to 3, while rotationAngle,
            // factorX and factorY keep whatever the library wrote.
            if (ret != 0)
            {
                stableThreshold = stableThresholdArr;
                movementThreshold = movementThresholdArr;
                correctionThreshold = correctionThresholdArr;
            }
            else
            {
                stableThreshold = new short[] { 100 };
                movementThreshold = new short[] { 200 };
                correctionThreshold = new short[] { 100 };
                stableCountTarget = 3;
                stableCountAir = 3;
            }
            // The unmanaged copy is released after both branches. A null probeData gives a zero
            // pointer, which FreeUnmanagedData skips.
            FreeUnmanagedData(pDaten);
            LogManager.DebugWriteLine($"{this}.FreeUnmanagedData() called");
        }

        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Replaces the list's contents with the array's. A null list is left alone, and a null
        /// array leaves a non-null list empty. Calc creates an array only for a non-null list, so a
        /// list and its array are null together.
        /// </summary>
        private static void TransferArrayIntoList(List<double> list, double[] array)
        {
            if (list != null)
            {
                list.Clear();
                if (array != null)
                {
                    foreach (var x in array)
                    {
                        list.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the managed bytes into newly allocated HGlobal memory and returns the length as
        /// short for the native size parameters. The caller owns that memory and must pass it to
        /// FreeUnmanagedData. A null array gives IntPtr.Zero and size 0 without allocating.
        /// </summary>
        private static short CreateUnmanagedData(byte[] pData, out IntPtr unmanagedData)
        {
            if (pData == null)
            {
                unmanagedData = IntPtr.Zero;
                return 0;
            }

            int sizeOfData = pData.Count();
            unmanagedData = Marshal.AllocHGlobal(sizeOfData);
            Marshal.Copy(pData, 0, unmanagedData, sizeOfData);
            return (short)sizeOfData;
        }

        /// <summary>
        /// Only non-zero pointers are freed, so the IntPtr.Zero produced for null input never
        /// reaches FreeHGlobal.
        /// </summary>
        private static void FreeUnmanagedData(IntPtr unmanagedData)
        {
            if (unmanagedData != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(unmanagedData);
            }
        }

        #endregion
    }
}
