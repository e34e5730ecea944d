// Brings the pen's sensor data (alg file, 0xa0/0xa3/0xa4) and temperature compensation data (0xF0/0xF3/0xF4)
// into the database: a stored copy whose CRC equals the pen's is kept, otherwise the pen's file is read. A pen without
// sensor data still connects; PhascopeDevice then reports the missing probe data.
using System;
using System.Threading.Tasks;
using DeviceCommunication.Ble;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Impl;

namespace DeviceCommunication.Commands.ProbeFW
{
    public class CheckAndSaveSensorDataCommand : DeviceCommandBase
    {
        private readonly ICrcSender _crcSender;
        private readonly IFlashDataReader _flashDataReader;
        private readonly IDataManager _dataManager;
        private readonly int _firmwareVersion;

        public CheckAndSaveSensorDataCommand(ICrcSender crcSender, IFlashDataReader flashDataReader, IDataManager dataManager, int firmwareVersion)
        {
            _crcSender = crcSender;
            _flashDataReader = flashDataReader;
            _dataManager = dataManager;
            _firmwareVersion = firmwareVersion;
        }

        public Sensor Sensor { get; private set; }

        protected override async Task InternExecuteAsync(IHardwareDevice device)
        {
            Log($"checking sensor data of {device.Name}, firmware {_firmwareVersion}");
            var sensor = _dataManager.GetSensorData(device.Name);

            sensor.SensorData = await ReadIfChanged(device, CommunicationCommands.GetAlgFileSize,
                CommunicationCommands.GetCrcForAlgFileDataInFlash, CommunicationCommands.ReadAlgFileDataFromFlash, sensor.SensorData);
            sensor.TempParamsRawData = await ReadIfChanged(device, CommunicationCommands.GetSizeOfTemperatureCompensationData,
                CommunicationCommands.GetCrc16CheckSumForTemperatureCompensationDataSavedInFlash,
                CommunicationCommands.ReadTemperatureCompensationDataFromFlash, sensor.TempParamsRawData);

            sensor.LastConnection = DateTime.Now;
            _dataManager.Save(sensor);
            Sensor = sensor;
        }

        // A file the pen does not have (size 0) is null; a file that arrives with another CRC than the pen's is an error.
        private async Task<byte[]> ReadIfChanged(IHardwareDevice device, byte sizeCmd, byte crcCmd, byte readCmd, byte[] stored)
        {
            var sizeBytes = await _crcSender.SendWithCrc(1000, device, sizeCmd, 2);
            var size = (short)(sizeBytes[0] | sizeBytes[1] << 8);
            if (size <= 0)
            {
                return null;
            }

            var crc = await _flashDataReader.GetFileCrc16(device, crcCmd, size);
            if (stored != null && stored.Length == size && CrcUtils.CalculateCrc16(stored) == crc)
            {
                Log($"stored copy of file 0x{readCmd:x2} is up to date");
                return stored;
            }

            var data = await _flashDataReader.ReadFile(device, readCmd, size);
            if (data == null || CrcUtils.CalculateCrc16(data) != crc)
            {
                throw new InvalidOperationException($"File 0x{readCmd:x2} of {device.Name} could not be read");
            }

            return data;
        }
    }
}
