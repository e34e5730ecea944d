// A count-rate vector (X, Y) after air compensation.
namespace DeviceCommunication.MeasurementTracking
{
    public class Countrates
    {
        public Countrates(long x, long y)
        {
            X = x;
            Y = y;
        }

        public long X { get; }

        public long Y { get; }
    }
}
