/*
 * Declares one factory method building an INormalization from a flag and AlgosCalibration.
 */
namespace Pelnenix.VelneVel.Algos.Contract
{
    public interface INormalizationFactory
    {
        INormalization Create(bool bNormierungAufSchicht, DataModel.Impl.AlgosCalibration calibration);
    }
}
