/*
 * Carries a boolean flag together with a GPS measurement interval setting from the data model.
 */
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.DataModel.Impl;
namespace DeviceCommunication.Contract.Messages
{
    public class UseGpsDataMessage
    {
        public UseGpsDataMessage(bool useGpu, MeasurementGPSIntervallEnum intervall)
        {
            // The property keeps the name UseGPU and is filled from the useGpu parameter.
            UseGPU = useGpu;
            Intervall = intervall;
        }

        public bool UseGPU { get; }

        public MeasurementGPSIntervallEnum Intervall { get; }
    }
}
