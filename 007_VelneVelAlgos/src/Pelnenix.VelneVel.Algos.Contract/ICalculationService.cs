/*
 * Declares the calculation engine's operations: checking and loading algorithm-file and
 * calibration byte data, reading probe and rule-set metadata from eeprom bytes, and Calc, which
 * takes count rates, temperature and four double lists and returns an int error code plus an
 * AlgoSrsCalcMsg status.
 */
using Pelnenix.VelneVel.DataModel.Contract;
using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Algos.Contract
{
    public interface ICalculationService
    {
        // ============================= FUNKTIONEN ==============================
        nint GetAlgosData();
        /// <summary>
        /// nint is a native-sized integer, so its width follows the process: 32 or 64 bits.
        /// </summary>
        nint GetProbeHeadData(byte[] eeprom);
        nint GetProbeHead();

        AlgosRsCheckAlgFile CheckAlgFileData(byte[] pData);
        int GetKorrKalDataSize();

        Basiseinheit GetBasisMasseinheit();
        int GetnRegelsatzMetadata(byte[] eeprom, out IEnumerable<string> regelsatznamen);

        bool SetKalData(byte[] pKorrKalData);
        bool SetAlgFileData(byte[] pData, Int16 iRegelsatz, IAlgosAppData appData, uint kartenID, bool bForceInitAppData, AlgosCallbackInfo algosCallbackInfo);
        /// <returns>error code</returns>
        int Calc(
            IEnumerable<Tuple<int, int>>? countratesWithAirValue,
            double temperatur,
            List<double> xnList,
            List<double> dList,
            List<double> kList,
            List<double> aList,
            out AlgoSrsCalcMsg errorStatus);

        #region Tracking
        /// <summary>
        /// Returns every tracking setting through out parameters; the first three come as Int16
        /// sequences.
        /// </summary>
        void GetTrackingParameters(byte[] probeData, out IEnumerable<Int16> stableThreshold, out IEnumerable<Int16> movementThreshold, out IEnumerable<Int16> correctionThreshold, out byte stableCountTarget, out byte stableCountAir, out float rotationAngle, out Int16 factorX, out Int16 factorY);
        #endregion
    }
}
