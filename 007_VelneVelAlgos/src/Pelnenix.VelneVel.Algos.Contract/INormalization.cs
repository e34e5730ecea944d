using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Mirrors ICalibration but without step numbers, Delete or ErrorCode. It implements
    /// IDisposable, so the creator should dispose it.
    /// </summary>
    public interface INormalization : IDisposable
    {
        NormalizationStatus Start(int gruppeFestgezurrt);
        NormalizationStatus Next(IEnumerable<Tuple<double, double>>? countratesWithAirValue, double T);
        bool End();
        /// <summary>
        /// The struct comes back through an out parameter as a copy, but its lists are still
        /// shared.
        /// </summary>
        bool GetInfo(out AlgoSRS_NormInfo normInfo);
        /// this method has to set user_modes etc...
        /// <returns>true: CheckValue will deliver value of -1 (out of range); false: CheckValue will deliver value of the current station.</returns>
        bool Check(IEnumerable<Tuple<double, double>> countratesWithAirValue, int dualMode);

        /// this method has NOT to set user_modes or alért if UserModindex == 0 but only reset data.
        /// <returns>true: if ok</returns>
        bool ResetCheck();

        IEnumerable<double> CalcDisplayValues(
            IEnumerable<int> xValues, 
            IEnumerable<int> xAirValues, 
            out int groupIndex);
    }
}
