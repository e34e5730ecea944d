using Pelnenix.VelneVel.DataModel.Impl;

namespace Pelnenix.VelneVel.Algos.Contract
{
    public interface ICalibrationFactory
    {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
        ICalibration Create(bool bNeedsTempKorr, bool bIsDuplex, bool bSkipNorm, AlgosCalibration calibration);
#pragma warning restore CS0618 // Typ oder Element ist veraltet
    }
}
