// The virtual pen (DebugHelper adds it, so that a scan lists a pen on a machine without Bluetooth): an IHardwareDevice
// whose byte channel answers the PHASCOPE protocol as CrcSender speaks it.
// - Requests: short [cmd, len, arg?, CRC8]; longer ones (len > 1) arrive in pieces, each acknowledged with its CRC8
//   ('$' is reserved and becomes '%'), then the CRC16 of the whole request, high byte first.
// - Replies: the data and its CRC16 (CCITT, little endian); one 0 byte when a command returns no data.
// - On connecting the pen sends 'D'. 0x10: firmware version (2 bytes). Flash: the alg file (0xa0 size, 0xa3 read
//   [n, offset], 0xa4 CRC16 [offset, size]) and the temperature compensation data (0xF0, 0xF3, 0xF4 alike).
// - 0xd0: a frame of 16 bytes: X, Y (int32), coil temperatures (int16), battery %, battery state, internal temperature
//   (int16). In the air it gives the air value; MeasureOnFe/MeasureOnNf move it down onto steel (the signal turns to +X)
//   or aluminium (eddy currents: -X), rest there and lift it off again. RepeatedSimulation does so every few seconds.
// - 0xd2 (LED) is acknowledged; after 0xc4 the pen is off (disconnected); after 0xe0 it talks over USB, silent here.
// It answers at once, so what it has not answered when asked never comes: a receive then gives null without waiting.
// A name that holds "pen2" makes it a pen2, which answers FIDL instead (FakeDevice.Fidl.cs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication.Ble
{
    public partial class FakeDevice : FiBindableBase, IHardwareDevice
    {
        private const ushort FirmwareVersion = 112;
        private const int AirX = 100000;
        private const int AirY = 20000;
        // The coils stay at the air references of the temperature data, so the compensation changes nothing.
        private const short CoilTemperature = 2500;
        private const short InternalTemperature = 23;
        private const byte BatteryPercentage = 87;
        private const byte BatteryNotCharging = 0;
        private const int RepeatPeriodMs = 3000;

        private static readonly byte[] AlgFile = CreateAlgFile();
        private static readonly byte[] TemperatureData = CreateTemperatureData();

        private readonly ConcurrentQueue<byte[]> _receivedQueue = new ConcurrentQueue<byte[]>();
        private readonly List<byte> _longRequest = new List<byte>();
        // the coming frames, as offsets from the air value
        private readonly Queue<int[]> _movement = new Queue<int[]>();
        private readonly Timer _repeatTimer;
        private PenDeviceState _state = PenDeviceState.Disconnected;
        private bool _isConnecting;
        private bool _usbMode;
        private bool _nextOnFe = true;

        public FakeDevice(string name)
        {
            Name = "PicoPen " + name;
            if (Name.Contains("pen2"))
            {
                StartFidl();
            }
            _repeatTimer = new Timer(_ => Repeat(), null, RepeatPeriodMs, RepeatPeriodMs);
        }

        public string Name { get; }

        public Guid Id { get; } = Guid.NewGuid();

        public PenDeviceState State => _state;

        public bool IsConnected => State == PenDeviceState.Connected;

        public bool IsConnecting
        {
            get => _isConnecting;
            set => SetProperty(ref _isConnecting, value);
        }

        public DeviceModel DeviceModel { get; set; }

        // Measures by itself, alternately on steel and on aluminium.
        public bool RepeatedSimulation { get; set; } = true;

        public bool Equals(IHardwareDevice other)
        {
            return other is FakeDevice fake && Id.Equals(fake.Id);
        }

        public Task<bool> ConnectAsync()
        {
            SetState(PenDeviceState.Connected);
            if (!_usbMode && _fidlChannel == null)
            {
                _receivedQueue.Enqueue(new[] { (byte)'D' });
            }
            return Task.FromResult(true);
        }

        public Task<bool> DisconnectAsync()
        {
            SetState(PenDeviceState.Disconnected);
            while (_receivedQueue.TryDequeue(out _))
            {
            }
            return Task.FromResult(true);
        }

        public async Task ExecuteCommandAsync(IDeviceCommand cmd)
        {
            await cmd.ExecuteAsync(this);
        }

        // a coating of about 100 µm on steel
        public void MeasureOnFe()
        {
            Touchdown(4000, 3000);
        }

        // a coating of about 25 µm on aluminium
        public void MeasureOnNf()
        {
            Touchdown(-6400, 4800);
        }

        public Task<byte[]> SendReceiveWithTimeout(int timeout, byte[] msg, int nReceiveBytes)
        {
            while (_receivedQueue.TryDequeue(out _))
            {
            }
            Write(msg);
            return ReceiveWithTimeout(timeout, nReceiveBytes);
        }

        public Task<byte[]> ReceiveWithTimeout(int timeout, int nReceiveBytes = 1)
        {
            var received = new List<byte>();
            while (received.Count < nReceiveBytes && _receivedQueue.TryDequeue(out var msg))
            {
                received.AddRange(msg);
            }
            return Task.FromResult(received.Count >= nReceiveBytes ? received.ToArray() : null);
        }

        public void Write(byte[] msg)
        {
            if (!IsConnected || _usbMode)
            {
                return;
            }

            if (_fidlChannel != null)
            {
                _fidlChannel.Receive(msg);
                return;
            }

            if (_longRequest.Count == 0 && msg.Length >= 3 && msg[1] <= 1)
            {
                if (msg.Length == msg[1] + 3 && CrcUtils.CheckCrc8(msg.Take(msg.Length - 1).ToArray(), msg[msg.Length - 1]))
                {
                    Answer(msg[0], msg.Skip(2).Take(msg[1]).ToArray());
                }
                return;
            }

            if (_longRequest.Count < 2 || _longRequest.Count < _longRequest[1] + 2)
            {
                _longRequest.AddRange(msg);
                var crc = CrcUtils.CalculateCrc8(msg);
                _receivedQueue.Enqueue(new[] { crc == '$' ? (byte)(crc + 1) : crc });
                return;
            }

            var request = _longRequest.ToArray();
            _longRequest.Clear();
            if (msg.Length == 2 && CrcUtils.CalculateCrc16(request) == (msg[0] << 8 | msg[1]))
            {
                Answer(request[0], request.Skip(2).ToArray());
            }
        }

        public bool GetMessage(out byte[] msg)
        {
            return _receivedQueue.TryDequeue(out msg);
        }

        private void Answer(byte cmd, byte[] args)
        {
            switch (cmd)
            {
                case CommunicationCommands.GetPicoPenInfo:
                    Reply(BitConverter.GetBytes(FirmwareVersion));
                    break;
                case CommunicationCommands.GetAlgFileSize:
                    Reply(BitConverter.GetBytes((ushort)AlgFile.Length));
                    break;
                case CommunicationCommands.ReadAlgFileDataFromFlash:
                    Reply(Read(AlgFile, args));
                    break;
                case CommunicationCommands.GetCrcForAlgFileDataInFlash:
                    Reply(Crc(AlgFile, args));
                    break;
                case CommunicationCommands.GetSizeOfTemperatureCompensationData:
                    Reply(BitConverter.GetBytes((ushort)TemperatureData.Length));
                    break;
                case CommunicationCommands.ReadTemperatureCompensationDataFromFlash:
                    Reply(Read(TemperatureData, args));
                    break;
                case CommunicationCommands.GetCrc16CheckSumForTemperatureCompensationDataSavedInFlash:
                    Reply(Crc(TemperatureData, args));
                    break;
                case CommunicationCommands.GetCurrentValuesCompensated:
                    Reply(NextFrame());
                    break;
                case CommunicationCommands.PerformLedPulseWithGivenRgBColor:
                    Log($"LED flashes in {args[0]}/{args[1]}/{args[2]}");
                    Reply(new byte[] { 0 });
                    break;
                case CommunicationCommands.ShutdownDevice:
                    Reply(new byte[] { 0 });
                    Log("switched off");
                    SetState(PenDeviceState.Disconnected);
                    break;
                case CommunicationCommands.SwitchFromBTtoUSB:
                    Reply(new byte[] { 0 });
                    Log("talks over USB now");
                    _usbMode = true;
                    break;
                default:
                    Log($"unknown command 0x{cmd:x2}");
                    break;
            }
        }

        private void Reply(byte[] data)
        {
            _receivedQueue.Enqueue(CrcUtils.AddCrc16(data));
        }

        // args: number of bytes, offset (little endian)
        private static byte[] Read(byte[] file, byte[] args)
        {
            return file.Skip(args[1] | args[2] << 8).Take(args[0]).ToArray();
        }

        // args: offset, size (little endian)
        private static byte[] Crc(byte[] file, byte[] args)
        {
            var part = file.Skip(args[0] | args[1] << 8).Take(args[2] | args[3] << 8).ToArray();
            return BitConverter.GetBytes(CrcUtils.CalculateCrc16(part));
        }

        private byte[] NextFrame()
        {
            int[] offset;
            lock (_movement)
            {
                offset = _movement.Count > 0 ? _movement.Dequeue() : new[] { 0, 0 };
            }

            var frame = new byte[16];
            BitConverter.GetBytes(AirX + offset[0]).CopyTo(frame, 0);
            BitConverter.GetBytes(AirY + offset[1]).CopyTo(frame, 4);
            BitConverter.GetBytes(CoilTemperature).CopyTo(frame, 8);
            BitConverter.GetBytes(CoilTemperature).CopyTo(frame, 10);
            frame[12] = BatteryPercentage;
            frame[13] = BatteryNotCharging;
            BitConverter.GetBytes(InternalTemperature).CopyTo(frame, 14);
            return frame;
        }

        // moving down, resting on the target, lifting off, back in the air
        private void Touchdown(int x, int y)
        {
            lock (_movement)
            {
                foreach (var thirds in new[] { 1, 2, 3, 3, 3, 3, 3, 3, 2, 1, 0, 0, 0, 0 })
                {
                    _movement.Enqueue(new[] { x * thirds / 3, y * thirds / 3 });
                }
            }
        }

        private void Repeat()
        {
            lock (_movement)
            {
                if (!RepeatedSimulation || !IsConnected || _movement.Count > 0)
                {
                    return;
                }

                if (_nextOnFe)
                {
                    MeasureOnFe();
                }
                else
                {
                    MeasureOnNf();
                }
                _nextOnFe = !_nextOnFe;
            }
        }

        private void SetState(PenDeviceState state)
        {
            _state = state;
            _longRequest.Clear();
            RaisePropertyChanged(nameof(IsConnected));
        }

        // The probe's name first (FlashDataReader logs the first block); the rest is what the algorithm library reads.
        private static byte[] CreateAlgFile()
        {
            var file = new byte[128];
            Encoding.ASCII.GetBytes("PHASCOPE FE/NF").CopyTo(file, 0);
            return file;
        }

        // The air references of both coils (int32), then L1x, L1y, L2x, L2y, L1l2x, L1l2y (float).
        private static byte[] CreateTemperatureData()
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes((int)CoilTemperature));
            data.AddRange(BitConverter.GetBytes((int)CoilTemperature));
            foreach (var coefficient in new[] { 0.8f, -0.3f, 0.7f, -0.2f, 1.5f, 0.4f })
            {
                data.AddRange(BitConverter.GetBytes(coefficient));
            }
            return data.ToArray();
        }

        private static void Log(string message)
        {
            LogManager.DebugWriteLine($"{nameof(FakeDevice)} {message}", "Com");
        }
    }
}
