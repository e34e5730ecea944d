/*
 * Announces a saved calibration by carrying the IAlgosCalibration instance, set once in the
 * constructor and read-only afterwards.
 */
using Pelnenix.VelneVel.DataModel.Contract;

namespace DeviceCommunication.Contract.Messages
{
    public class CalibrationSavedMessage
    {
        public IAlgosCalibration Calibration { get; }

        public CalibrationSavedMessage(IAlgosCalibration calibration)
        {
            Calibration = calibration;
        }
    }
}
