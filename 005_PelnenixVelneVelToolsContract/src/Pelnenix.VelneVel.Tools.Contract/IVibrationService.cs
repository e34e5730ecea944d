/*
 * Triggers a device vibration, using a duration of 100 when none is given.
 */
namespace Pelnenix.VelneVel.Tools.Contract
{
    public interface IVibrationService
    {
        void Vibrate(int duration = 100);
    }
}
