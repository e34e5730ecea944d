using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Algos
{
    public class Calibration : NormCalBase, ICalibration
    {
        #region Algos native functions import

  #if LINUX
    private const string DLL_NAME = "Lib_VelneVel_Algos_Native.so";
  #else 
    private const string DLL_NAME = "CLib_Android";
  #endif

        [DllImport(DLL_NAME)]
        private static extern IntPtr CreateCalibration(byte bNeedsTempKorr, byte bIsDuplex, byte bSkipNorm, IntPtr pUsrData);

        [DllImport(DLL_NAME)]
        private static extern void DisposeCalibration(IntPtr pObject);

        [DllImport(DLL_NAME)]
        private static extern int StartCalibration(IntPtr pObject, short gruppeFestgezurrt);

        [DllImport(DLL_NAME)]
        private static extern int NextCalibration(IntPtr pObject, [In]int[] x, [In]int[] xLuft, double std, double T, short iKalibrierung, short nStep, byte bNeedsTempKorr);

        [DllImport(DLL_NAME)]
        private static extern byte EndCalibration(IntPtr pObject);

        [DllImport(DLL_NAME)]
        private static extern byte GetInfoCalibration(
            IntPtr pObject,
            out byte bNeedsTempKorr,
            out byte bDuplexSpezial,
            out byte bIsDuplex,
            byte[] bIsKalibriert,
            out short nKorrkal, out short nX, out short nXn, out short nD, out short nK, out short nA,
            KalAnzeige[] anzeigeArt,
            out short nGruppen,
            short[] maxStd,
            short[] anzeigeNachkommaFix,
            short[] nKalibrierungswerte
            );

        [DllImport(DLL_NAME)]
        private static extern KalError DeleteAllCalibration(IntPtr pObject);

        [DllImport(DLL_NAME)]
        private static extern KalError DeleteCalibration(IntPtr pObject, byte iKalibrierung, int iGruppe);

        [DllImport(DLL_NAME)]
        private static extern byte CalCheckNormalization(IntPtr pObject, int[] x, int[] xLuft, short dualMode);

        [DllImport(DLL_NAME)]
        private static extern byte CalResetCheckNormalization(IntPtr pObject);

        [DllImport(DLL_NAME)]
        private static extern KalError ErrorCode(IntPtr pObject);
        #endregion

        public const int InitialValue = 10;

        /// <summary>
        /// Object that represents the unmanaged Calibration-Object for the native C-Code binding
        /// </summary>
        private readonly IntPtr _nativeObject;

        /// <summary>
        /// Flag: Has Dispose already been called?
        /// </summary>
        private bool _disposed;

        public Calibration(bool bNeedsTempKorr, bool bIsDuplex, bool bSkipNorm, AlgosCalibration calibration,
            IPersistenceService<AlgosCalibration> calibrationPersistenceService, ICalculationService calculationService)
            : base(calibration, calibrationPersistenceService, calculationService)
        {
            // create an IntPtr object that represents the Calibration-Object for the native C-Code
            var intPtrPUsrData = GCHandle.ToIntPtr(GcHandleToAlgosCallbackInfo);
            _nativeObject = CreateCalibration(bNeedsTempKorr ? (byte) 1 : (byte) 0, bIsDuplex ? (byte) 1 : (byte) 0,
                bSkipNorm ? (byte) 1 : (byte) 0, intPtrPUsrData);
        }


        /// <summary>
        /// Returns a value indicating whether the calibration process has been initialized successfully.
        /// </summary>
        /// <param name="gruppeFestgezurrt">The value of parameter 'gruppeFestgezurrt'.</param>
        /// <param name="nStep">Equals -1 if initialization has been occurred because of calling CalStart().</param>
        /// <returns></returns>
        public CalibrationStatus Start(int gruppeFestgezurrt, int nStep )
        {
            return (CalibrationStatus)StartCalibration(_nativeObject, (short)gruppeFestgezurrt);
        }

        /// <summary>
        /// Returns a value indicating whether the algorithm expects additional calibration steps or the next step is
        /// finally the last calibration step. It could be also the indication that the process is no longer running
        /// and was canceled by the user.
        /// </summary>
        /// <param name="countratesWithAirValue">The count rates with additional rates for air value.</param>
        /// <param name="std">The current standard mesure time.</param>
        /// <param name="T">The temprature minus 30 (wenn Start(x) mit NeedsTempKorr == true) der aktuellen Messung.</param>
        /// <param name="iKalibrierung">The current index of the calibration.</param>
        /// <param name="nStep">The current index of the measurement step of the current calibration.</param>
        /// <param name="bNeedsTempKorr">The needs temporary korr.</param>
        /// <returns></returns>
        public CalibrationStatus Next(IEnumerable<Tuple<double, double>> countratesWithAirValue, double std, 
            double T, int iKalibrierung, int nStep, bool bNeedsTempKorr)
        {
            int[] xArray, xAirArray;
            ConvertTuplesToAlgosArrays(countratesWithAirValue, out xArray, out xAirArray);

            return (CalibrationStatus) NextCalibration(_nativeObject, xArray, xAirArray, std, T, (short)iKalibrierung, (short)nStep, bNeedsTempKorr ? (byte) 1 : (byte) 0);
        }


        /// <summary>
        /// Returns a value indicating whether the calibration process has been finished.
        /// </summary>
        /// <returns></returns>
        public bool End()
        {
            return EndCalibration(_nativeObject) != 0;
        }


        /// <summary>
        /// Returns a value indicating whether the calculated thickness is equal to the expected thickness according to calibration
        /// and with the current count rates that are given.
        /// </summary>
        /// <param name="countratesWithAirValue">The count rates with additional rates for air value.</param>
        /// <param name="dualMode">Has a value according to the type <see cref="AlgosDualModus"/>. Equals -1 if duplex-mode is inactive.</param>
        /// <returns></returns>
        public bool Check(IEnumerable<Tuple<double,double>> countratesWithAirValue, int dualMode)
        {
            LogManager.DebugWriteLine($"{this} Check {dualMode}");

            int[] xArray, xAirArray;
            ConvertTuplesToAlgosArrays(countratesWithAirValue, out xArray, out xAirArray);
            return CalCheckNormalization(_nativeObject, xArray, xAirArray, (short)dualMode) != 0;
        }

        /// <summary>
        /// Returns a value indicating whether the internal data of the special check that has been executed with CalCheck()
        /// successfully could be cleared by CalRestCheckNormalization().
        /// </summary>
        /// <returns></returns>
        public bool ResetCheck()
        {
            return CalResetCheckNormalization(_nativeObject) != 0;
        }
        
        /// <summary>
        /// Returns a value indicating whether getting meta-information of calibration was successful or not.
        /// </summary>
        /// <param name="kalInfo">The calibration information of type <see cref="AlgosRsKalInfo"/> that has been received.</param>
        /// <returns></returns>
        public bool GetInfo(out AlgosRsKalInfo kalInfo)
        {
            var anzeigeArt = new KalAnzeige[5];
            short[] nKalibrierungswerte = new short[5];

            var bIsKalibriert = new byte[5];
            short[] MaxStd = new short[5];
            short[] AnzeigeNachkommaFix = new short[5];

            byte bNeedsTemkKorr, bDuplexSpezial, bIsDuplex;
            short nKorrkal, nX, nXn, nD, nK, nA, nGruppen;

            var result = GetInfoCalibration(_nativeObject, out bNeedsTemkKorr, out bDuplexSpezial, out bIsDuplex,
                bIsKalibriert, out nKorrkal, out nX, out nXn, out nD, out nK, out nA, anzeigeArt, out nGruppen, MaxStd,
                AnzeigeNachkommaFix, nKalibrierungswerte);

            kalInfo = new AlgosRsKalInfo();

            kalInfo.bNeedsTempKorr = bNeedsTemkKorr!=0;
            kalInfo.bDuplexSpezial = bDuplexSpezial != 0;
            kalInfo.bIsDuplex = bIsDuplex != 0;

            kalInfo.bIsKalibriert = bIsKalibriert.ToList().ConvertAll(item => item != 0);

            kalInfo.nKorrkal = nKorrkal;
            kalInfo.nX = nX;
            kalInfo.nXn = nXn;
            kalInfo.nD = nD;
            kalInfo.nK = nK;
            kalInfo.nA = nA;

            kalInfo.AnzeigeArt = anzeigeArt.ToList();
            kalInfo.nGruppen = nGruppen;

            kalInfo.MaxStd = MaxStd.ToList().ConvertAll(elem => (int)elem);
            kalInfo.AnzeigeNachkommaFix = AnzeigeNachkommaFix.ToList().ConvertAll(elem => (int)elem);

            kalInfo.nKalibrierungswerte = nKalibrierungswerte.ToList().ConvertAll(elem => (int)elem);

            kalInfo.NameOfCalibration = new List<String>() {"FE", "NF"};

            kalInfo.MaterialOfCalibrationSteps = new List<IEnumerable<string>>()
            {
                new List<String>() {"FE " + Properties.Resources.Base, 
                    Properties.Resources.Coating, 
                    Properties.Resources.Coating},
                new List<String>() {"NF " + Properties.Resources.Base, 
                    Properties.Resources.Coating, 
                    Properties.Resources.Coating}
            };

            return result != 0;
        }

        /// <summary>
        /// Returns a value indicating whether the calibration data has been dumped successfully.
        /// </summary>
        /// <returns></returns>
        public bool DeleteAll()
        {
            return DeleteAllCalibration(_nativeObject) >= 0;
        }

        /// <summary>
        /// Returns a value indicating whether the calibration has been dumped successfully.
        /// </summary>
        /// <param name="iKalibrierung">The index of the calibration.</param>
        /// <param name="iGruppe">The index of the calibration group.</param>
        /// <returns></returns>
        public bool Delete(int iKalibrierung, int iGruppe)
        {
            return DeleteCalibration(_nativeObject, (byte)iKalibrierung, iGruppe) >= 0;
        }

        #region Dispose

        /// <summary>
        /// Releases all resources used by this class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                DisposeCalibration(_nativeObject);
                _disposed = true;
            }
            
            base.Dispose(disposing);
        }
        #endregion

        public KalError ErrorCode() => ErrorCode(_nativeObject);
    }
}
