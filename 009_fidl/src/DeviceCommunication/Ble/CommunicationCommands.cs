/*
 * Byte opcodes for the commands a pen device accepts over BLE, grouped by subsystem. The class
 * holds only constants, so each value is fixed at compile time and copied into the code that uses
 * it.
 */
namespace DeviceCommunication.Ble
{
    public static class CommunicationCommands
    {
        public const byte GetPicoPenInfo = 0x10;

        // Algfile
        public const byte GetAlgFileSize                = 0xa0;
        public const byte SetOffsetToWriteAlgFile       = 0xa1;
        public const byte WriteAlgFileDataIntoFlash     = 0xa2;
        public const byte ReadAlgFileDataFromFlash      = 0xa3;
        public const byte GetCrcForAlgFileDataInFlash   = 0xa4;

        public const byte GetCurrentValuesCompensated = 0xd0;
        public const byte GetCurrentValuesRaw = 0xd1;
        public const byte PerformLedPulseWithGivenRgBColor = 0xd2;
        /// <summary>
        /// 0xdC is the same value as 0xDC (220), since C# hex digits are not case-sensitive.
        /// </summary>
        public const byte CoarseCalibrationBlocking = 0xdC;
        /// <summary>
        /// This opcode, 0x11, sits next to GetPicoPenInfo (0x10) rather than in the 0xd0 range
        /// around it.
        /// </summary>
        public const byte GetCoarseCalibrationWindow = 0x11;
        public const byte SwitchFromBTtoUSB = 0xe0;
        public const byte ShutdownDevice    = 0xC4;

        public const byte GetSizeOfTemperatureCompensationData                      = 0xF0;
        public const byte WriteTemperatureCompensationDataToFlash                   = 0xF2;
        public const byte ReadTemperatureCompensationDataFromFlash                  = 0xF3;
        public const byte GetCrc16CheckSumForTemperatureCompensationDataSavedInFlash= 0xF4;
    }
}
