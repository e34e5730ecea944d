// The pen's temperature compensation data (read from its flash, 0xF3): the air references of both coils (int32)
// and the coefficients L1x, L1y, L2x, L2y, L1l2x, L1l2y (float), little endian.
using System;

namespace DeviceCommunication.MeasurementTracking
{
    public class TemperatureParams
    {
        private const int Size = 2 * 4 + 6 * 4;

        public int L1AirRef { get; private set; }
        public int L2AirRef { get; private set; }
        public double L1x { get; private set; }
        public double L1y { get; private set; }
        public double L2x { get; private set; }
        public double L2y { get; private set; }
        public double L1l2x { get; private set; }
        public double L1l2y { get; private set; }

        // Null when the pen has no (or too short) compensation data.
        public static TemperatureParams Parse(byte[] rawData)
        {
            if (rawData == null || rawData.Length < Size)
            {
                return null;
            }

            return new TemperatureParams
            {
                L1AirRef = BitConverter.ToInt32(rawData, 0),
                L2AirRef = BitConverter.ToInt32(rawData, 4),
                L1x = BitConverter.ToSingle(rawData, 8),
                L1y = BitConverter.ToSingle(rawData, 12),
                L2x = BitConverter.ToSingle(rawData, 16),
                L2y = BitConverter.ToSingle(rawData, 20),
                L1l2x = BitConverter.ToSingle(rawData, 24),
                L1l2y = BitConverter.ToSingle(rawData, 28)
            };
        }
    }
}
