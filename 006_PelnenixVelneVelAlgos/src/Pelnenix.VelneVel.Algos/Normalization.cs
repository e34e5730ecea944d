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
    internal class Normalization : NormCalBase, INormalization
    {
        #region Spezial definitions

        // Algos-SRS-Functions
#if LINUX
        const string DllFileName = "Lib_VelneVel_Algos_Native.so";
#else
        const string DllFileName = "CLib_Android";
#endif

        [DllImport(DllFileName)]
        private static extern IntPtr CreateNormalization(byte bNormierungAufSchicht, IntPtr pUsrData);

        [DllImport(DllFileName)]
        private static extern void DisposeNormalization(IntPtr pObject);

        [DllImport(DllFileName)]
        private static extern int StartNormalization(IntPtr pObject, short gruppeFestgezurrt);

        [DllImport(DllFileName)]
        private static extern int NextNormalization(IntPtr pObject, [In]int[] x, [In]int[] xLuft, double T);

        [DllImport(DllFileName)]
        private static extern byte EndNormalization(IntPtr pObject);

        [DllImport(DllFileName)]
        private static extern byte GetInfoNormalization(
            IntPtr pObject,
            byte[] bHasNormierungAufSchicht,
            byte[] bMesseLuft,
            byte[] bIsNormiert,
            out short nNorm, out short nX, out short nXn, out short nD, out short nK, out short nA,
            [In]int[] anzeigeArt,
            out short nGruppen,
            [In]short[] nStep,
            [In]short[] nNormierungswerte
            );

        [DllImport(DllFileName)]
        private static extern byte CheckNormalization(IntPtr pObject, int[] x, int[] xLuft, short dualMode);

        [DllImport(DllFileName)]
        private static extern byte ResetCheckNormalization(IntPtr pObject);
        #endregion

        /// <summary>
        /// Object that represents the unmanaged Normalization-Object for the native C-Code binding
        /// </summary>
        private readonly IntPtr _nativeObject;

        /// <summary>
        /// Flag: Has Dispose already been called?
        /// </summary>
        private bool _disposed;

        // Konstruktoren
        #region Konstruktoren

        public Normalization(bool bNormierungAufSchicht, AlgosCalibration calibration, 
            IPersistenceService<AlgosCalibration> calibrationPersistenceService, ICalculationService calculationService) 
            : base(calibration, calibrationPersistenceService, calculationService)
        {
            // create an IntPtr object that represents the Normalization-Object for the native C-Code
            var intPtrPUsrData = GCHandle.ToIntPtr(GcHandleToAlgosCallbackInfo);
            _nativeObject = CreateNormalization(bNormierungAufSchicht ? (byte)1 : (byte)0, intPtrPUsrData);
        }
        #endregion // Konstruktoren

        // Anfang Normalization-Methoden
        #region NormCalMethods

        /// <summary>
        /// Returns a value indicating whether the normalization process has been initialized successfully.
        /// </summary>
        /// <param name="gruppeFestgezurrt">The value of parameter 'gruppeFestgezurrt'.</param>
        /// <returns></returns>
        public NormalizationStatus Start(int gruppeFestgezurrt)
        {
            LogManager.DebugWriteLine($"{this} Start {gruppeFestgezurrt}");

            return (NormalizationStatus)StartNormalization(_nativeObject, (short) gruppeFestgezurrt);
        }

        /// <summary>
        /// Returns a value indicating the current state of the normalization process.
        /// </summary>
        /// <param name="countratesWithAirValue">The count rates with additional rates for air value.</param>
        /// <param name="T">The temperatur minus 30.0</param>
        /// <returns></returns>
        public NormalizationStatus Next(IEnumerable<Tuple<double, double>> countratesWithAirValue, double T)
        {
            LogManager.DebugWriteLine($"{this} Next");

            int[] xArray, xAirArray;
            ConvertTuplesToAlgosArrays(countratesWithAirValue, out xArray, out xAirArray);

            return (NormalizationStatus)NextNormalization(_nativeObject, xArray, xAirArray, T);
        }


        /// <summary>
        /// Returns a value indicating whether the normalization process has been finished.
        /// </summary>
        /// <returns></returns>
        public bool End()
        {
            LogManager.DebugWriteLine($"{this} End");

            return EndNormalization(_nativeObject) != 0;
        }

        /// <summary>
        /// Returns a value indicating whether the calculated thickness is equal to the expected thickness according to normalization
        /// and with the current count rates that are given.
        /// </summary>
        /// <returns></returns>
        public bool Check(IEnumerable<Tuple<double,double>> countratesWithAirValue, int dualMode)
        {
            LogManager.DebugWriteLine($"{this} Check {dualMode}");

            int[] xArray, xAirArray;
            ConvertTuplesToAlgosArrays(countratesWithAirValue, out xArray, out xAirArray);
            return CheckNormalization(_nativeObject, xArray, xAirArray, (short)dualMode) != 0;
        }

        /// <summary>
        /// Returns a value indicating whether the internal data of the special check that has been executed with CalCheck()
        /// successfully could be cleared by CalRestCheckNormalization().
        /// </summary>
        /// <returns></returns>
        public bool ResetCheck()
        {
            return ResetCheckNormalization(_nativeObject) != 0;
        }

        #endregion // NormCalMethods

        #region Dispose

        /// <summary>
        /// Releases all resources used by this class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                DisposeNormalization(_nativeObject);
                _disposed = true;
            }
            
            base.Dispose(disposing);
        }
        #endregion

        public bool GetInfo(out AlgoSRS_NormInfo normInfo)
        {
            var anzeigeArt = new int[5];
            short[] nStep = new short[5];
            short[] nNormierungswerte = new short[5];

            var bHasNormierungAufSchicht = new byte[5];
            var bMesseLuft = new byte[5];
            var bIsNormiert = new byte[5];

            short nNorm, nX, nXn, nD, nK, nA, nGruppen;

            var result = GetInfoNormalization(_nativeObject, bHasNormierungAufSchicht, bMesseLuft, bIsNormiert, 
                out nNorm, out nX, out nXn, out nD, out nK, out nA, anzeigeArt, out nGruppen, nStep, nNormierungswerte);

            normInfo = new AlgoSRS_NormInfo();

            normInfo.bHasNormierungAufSchicht = bHasNormierungAufSchicht.ToList().ConvertAll(item => item != 0);
            normInfo.bMesseLuft = bMesseLuft.ToList().ConvertAll(item => item != 0);
            normInfo.bIsNormiert = bIsNormiert.ToList().ConvertAll(item => item != 0);
            normInfo.nNorm = nNorm;
            normInfo.nX = nX;
            normInfo.nXn = nXn;
            normInfo.nD = nD;
            normInfo.nK = nK;
            normInfo.nA = nA;

            normInfo.AnzeigeArt = anzeigeArt.ToList().ConvertAll(elem => (NormAnzeige) elem);
            normInfo.nGruppen = nGruppen;

            normInfo.nStep = nStep.ToList();
            normInfo.nNormierungswerte = nNormierungswerte.ToList();

            normInfo.NameOfNormalization = new List<String>() {"FE", "NF"};
            normInfo.MaterialOfNormalizationSteps = new List<IEnumerable<string>>()
            {
                new List<String>() {"FE " + Properties.Resources.Base},
                new List<String>() {"NF " + Properties.Resources.Base}
            };

            LogManager.DebugWriteLine($"{this} GetInfo {normInfo.bIsNormiert[0]} {normInfo.bIsNormiert[1]}");

            return result != 0;
        }
    }
}
