// Creates the pen's commands with the services they need.
using System.Drawing;
using DeviceCommunication.Commands.ProbeFW;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;

namespace DeviceCommunication.Commands
{
    /// <summary>
    /// Holds the shared services and passes each command only the ones it needs. Every call creates
    /// a new command, so each command's State and results start fresh.
    /// </summary>
    public class DeviceCommandFactory : IDeviceCommandFactory
    {
        private readonly ICrcSender _crcSender;
        private readonly IFlashDataReader _flashDataReader;
        private readonly IDataManager _dataManager;
        private readonly IMessenger _messenger;

        public DeviceCommandFactory(ICrcSender crcSender, IFlashDataReader flashDataReader, IDataManager dataManager, IMessenger messenger)
        {
            _crcSender = crcSender;
            _flashDataReader = flashDataReader;
            _dataManager = dataManager;
            _messenger = messenger;
        }

        public GetFirmwareCommand GetFirmwareCommand()
        {
            return new GetFirmwareCommand(_crcSender);
        }

        public InitialConnectionCheckCommand InitialConnectionCheckCommand()
        {
            // The connection check gets only the messenger, no CRC sender.
            return new InitialConnectionCheckCommand(_messenger);
        }

        /// <summary>
        /// The caller supplies the firmware version, for example the FirmwareVersion a
        /// GetFirmwareCommand has read; the command only logs it.
        /// </summary>
        public CheckAndSaveSensorDataCommand CheckAndSaveSensorDataCommand(int firmwareVersion)
        {
            return new CheckAndSaveSensorDataCommand(_crcSender, _flashDataReader, _dataManager, firmwareVersion);
        }

        public GetValuesCompensatedCommand GetValuesCompensatedCommand()
        {
            return new GetValuesCompensatedCommand(_crcSender);
        }

        /// <summary>
        /// The command sends the colour's R, G and B bytes; alpha is not used.
        /// </summary>
        public FlashLedCommand FlashLedCommand(Color color)
        {
            return new FlashLedCommand(_crcSender, color);
        }

        public ShutdownDeviceCommand ShutdownDeviceCommand()
        {
            return new ShutdownDeviceCommand(_crcSender);
        }

        public SetToUsbModeCommand SetToUsbModeCommand()
        {
            return new SetToUsbModeCommand(_crcSender);
        }
    }
}
