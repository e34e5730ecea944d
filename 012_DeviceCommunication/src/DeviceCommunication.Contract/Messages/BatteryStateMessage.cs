/*
 * Carries a pen device's battery percentage and raw state byte, and derives from them whether to
 * show a warning and whether the device is charging.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class BatteryStateMessage
    {
        public BatteryStateMessage(IPenDevice device, int percentage, byte batteryState)
        {
            Percentage = percentage;
            BatteryState = batteryState;
            PenDevice = device;
        }

        /// <summary>
        /// Warning threshold in percent: 14 warns, while 15 does not.
        /// </summary>
        const int MinPercentageForWarning = 15;

        public int Percentage { get; }

        public byte BatteryState { get; }

        public IPenDevice PenDevice { get; }

        public bool ShowWarning 
        {
            get 
			{
				// Strict less-than, so exactly 15 percent shows no warning.
				return Percentage < MinPercentageForWarning;
			}
        }

        public bool Charging
        {
            get
            {
                // Only the raw states 0x01 and 0x03 count as charging; 0x00 or 0x02, for example,
                // yield false.
                return BatteryState == 0x01 || BatteryState == 0x03;
            }
        }
    }
}
