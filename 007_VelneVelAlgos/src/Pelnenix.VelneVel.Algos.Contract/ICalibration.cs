using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Implements IDisposable, so whoever creates it through ICalibrationFactory should dispose it.
    /// </summary>
    public interface ICalibration : IDisposable
    {
        CalibrationStatus Start(int gruppeFestgezurrt, int nStep);
        /// <summary>
        /// Takes count rates as double pairs, while CalcDisplayValues takes separate int sequences
        /// for values and air values.
        /// </summary>
        CalibrationStatus Next(IEnumerable<Tuple<double, double>>? countratesWithAirValue, double std, double T, int iKalibrierung, int nStep, bool bNeedsTempKorr);
        bool End();
        bool GetInfo(out AlgosRsKalInfo kalInfo);
        /// this method has to set user_modes etc...
        /// <returns>true: CheckValue will deliver value of -1 (out of range); false: CheckValue will deliver value of the current station.</returns>
        bool Check(IEnumerable<Tuple<double, double>> countratesWithAirValue, int dualMode);

        /// this method has NOT to set user_modes or alért if UserModindex == 0 but only reset data.
        /// <returns>true: if ok</returns>
        bool ResetCheck();
        bool DeleteAll();
        bool Delete(int iKalibrierung, int iGruppe);

        IEnumerable<double> CalcDisplayValues(
            IEnumerable<int> xValues,
            IEnumerable<int> xAirValues,
            out int groupIndex);
        KalError ErrorCode();
    }
}
