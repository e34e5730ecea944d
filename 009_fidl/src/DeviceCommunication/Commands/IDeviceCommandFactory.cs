/*
 * Factory contract that returns one command object per device operation. Only sensor-data checking
 * and LED flashing take arguments: a firmware version and a System.Drawing color.
 */
using System.Drawing;
using DeviceCommunication.Commands.ProbeFW;

namespace DeviceCommunication.Commands
{
    public interface IDeviceCommandFactory
    {
        GetFirmwareCommand GetFirmwareCommand();

        InitialConnectionCheckCommand InitialConnectionCheckCommand();

        CheckAndSaveSensorDataCommand CheckAndSaveSensorDataCommand(int firmwareVersion);

        GetValuesCompensatedCommand GetValuesCompensatedCommand();

        FlashLedCommand FlashLedCommand(Color color);

        ShutdownDeviceCommand ShutdownDeviceCommand();

        SetToUsbModeCommand SetToUsbModeCommand();
    }
}
