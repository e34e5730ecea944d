/*
 * Wraps a Plugin.BLE device so that it can serve as both a hardware device and a byte-message
 * interface. ConnectAsync gets a characteristic from the channel, subscribes to its value updates
 * and starts notifications, and it must succeed before any send or write, because those use that
 * characteristic. Each notification is queued by the handler and, unless the device name contains
 * "pen2", counted on a semaphore. SendReceiveWithTimeout first drains counted leftovers, then
 * writes, then lets ReceiveWithTimeout join notifications until enough bytes arrive. GetMessage
 * reads the same queue directly, without touching the semaphore.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace DeviceCommunication.Ble
{
    public class FiBleDevice : FiBindableBase, IHardwareDevice, ICommunicationInterface
    {
        private readonly IBleCommunicationChannel _bleCommunicationChannel;
        /// <summary>
        /// The notification handler fills this queue, and ReceiveWithTimeout, the drain loop and
        /// GetMessage take from it.
        /// </summary>
        private readonly ConcurrentQueue<byte[]>  _recievedQueue = new ConcurrentQueue<byte[]>();
        private ICharacteristic                   _characteristic;
        private readonly IDevice                  _bleDevice;
        private bool                              _isConnecting = false;

        public FiBleDevice(IBleCommunicationChannel bleCommunicationChannel, IDevice device)
        {
            _bleCommunicationChannel = bleCommunicationChannel;
            _bleDevice = device;
            Name = device.Name;
            Id = device.Id;
        }

        public string Name { get; }

        public Guid Id { get; }

        /// <summary>
        /// This is read live from the BLE device, so ConnectAsync and DisconnectAsync raise its
        /// change notification themselves.
        /// </summary>
        public bool IsConnected => _bleDevice.State == DeviceState.Connected;

        public bool IsConnecting
        {
            get => _isConnecting;
            set => SetProperty(ref _isConnecting, value);
        }

        /// <summary>
        /// A plain numeric enum cast, so its meaning depends on both enums using the same values.
        /// </summary>
        public PenDeviceState State => (PenDeviceState)_bleDevice.State;

        public bool Equals(IHardwareDevice other)
        {
            // Equality is by Id alone, and any other IHardwareDevice implementation is never
            // equal.
            return other is FiBleDevice fiBle && Id.Equals(fiBle.Id);
        }

        public async Task<bool> ConnectAsync()
        {
            var connected = await _bleCommunicationChannel.ConnectToDevice(_bleDevice);
            // With no characteristic, no state changes and IsConnecting stays as it was.
            if (connected == null)
            {
                return false;
            }

            IsConnecting = true;
            _characteristic = connected;
            // Removing the handler before adding it keeps a repeated connect from queuing every
            // notification twice.
            _characteristic.ValueUpdated -= CharacteristicOnValueUpdatedForAsync;
            _characteristic.ValueUpdated += CharacteristicOnValueUpdatedForAsync;
            await _characteristic.StartUpdatesAsync();
            RaisePropertyChanged(nameof(IsConnected));
            return true;
        }

        public async Task<bool> DisconnectAsync()
        {
            LogVerbose("DisconnectAsync() called");
            if (_characteristic != null)
            {
                if (IsConnected)
                {
                    LogVerbose("calling StopUpdatesAsync...");
                    // The wait is capped at one second and disconnecting goes on either way. The
                    // stop task is not cancelled on timeout.
                    Task task = _characteristic.StopUpdatesAsync();
                    if (await Task.WhenAny(task, Task.Delay(1000)) == task)
                    {
                        LogVerbose("returned from StopUpdatesAsync");
                    }
                    else
                    {
                        LogVerbose($"Timeout in StopUpdatesAsync");
                    }
                }

                // The handler is detached even when the device no longer reports Connected.
                _characteristic.ValueUpdated -= CharacteristicOnValueUpdatedForAsync;
            }

            bool disconnected = await _bleCommunicationChannel.DisconnectFromDevice(_bleDevice);
            IsConnecting = false;
            RaisePropertyChanged(nameof(IsConnected));
            return disconnected;
        }

        public async Task ExecuteCommandAsync(IDeviceCommand cmd)
        {
            await cmd.ExecuteAsync(this);
        }

        public DeviceModel DeviceModel { get; set; }

        public async Task<byte[]> SendReceiveWithTimeout(int timeout, byte[] msg, int nReceiveBytes)
        {
            // With a bound of 1, the body runs once, so there is no retry.
            for (var retryCounter = 0; retryCounter < 1; retryCounter++)
            {
                // Each one-millisecond wait that succeeds consumes one counted value, and the loop
                // throws it away so that a stale reply is not read as the answer to this request.
                while (await NewValueReceivedSemaphore.WaitAsync(1))
                {
                    _recievedQueue.TryDequeue(out byte[] unexpectedBytes);
                    Log("removed unexpected bytes from rcv queue " + ByteArrayToString(unexpectedBytes));
                }

                //wenn Sonde schon sendet, dann kommt auch eine neue Notification, die Sonde wird das aber
                // nicht bearbeiten da Request nicht empfangen wurde

                Task<bool> task = _characteristic.WriteAsync(msg);
                // A failed or timed-out write is only logged, and the receive below is still
                // attempted.
                if (await Task.WhenAny(task, Task.Delay(1000)) == task)
                {
                    if (!task.Result)
                    {
                        Log($"Error sending: {ByteArrayToString(msg)}");
                    }
                }
                else
                {
                    Log($"Timeout sending: {ByteArrayToString(msg)}");
                }

                var rcv = await ReceiveWithTimeout(timeout, nReceiveBytes);

                if (rcv != null) return rcv;
            }

            return null;
        }

        public async Task<byte[]> ReceiveWithTimeout(int timeout, int nReceiveBytes = 1)
        {
            byte[] receivedMsg = null;
            var    bytesRead   = 0;

            // The timeout applies to each notification, not to the whole call. Example:
            // nReceiveBytes 20 with 8-byte notifications gives totals of 8, 16 and 24, so 24 bytes
            // are returned, which can be more than requested.
            while (bytesRead < nReceiveBytes)
            {
                byte[] actualMsg = null;
                if (await NewValueReceivedSemaphore.WaitAsync(timeout))
                {
                    _recievedQueue.TryDequeue(out actualMsg);
                }

                // Bytes already joined are dropped here. A null also results when the semaphore
                // was taken but the queue was empty.
                if (actualMsg == null)
                {
                    Log($"timeout ({timeout}ms) while trying to receive [{nReceiveBytes}] bytes");
                    return null;
                }

                if (receivedMsg == null)
                {
                    receivedMsg = actualMsg;
                }
                else
                {
                    var tmp = receivedMsg;
                    receivedMsg = new byte[tmp.Length + actualMsg.Length];
                    Array.Copy(tmp,       0, receivedMsg, 0,          tmp.Length);
                    Array.Copy(actualMsg, 0, receivedMsg, tmp.Length, actualMsg.Length);
                }

                bytesRead = receivedMsg.Length;
                actualMsg = null;
            }

            return receivedMsg;
        }

        private void CharacteristicOnValueUpdatedForAsync(object sender, CharacteristicUpdatedEventArgs e)
        {
            try
            {
                _recievedQueue.Enqueue(e.Characteristic.Value);
                // For such devices the semaphore is never released, so the async receive path sees
                // nothing, and only GetMessage returns their values.
                if (!Name.Contains("pen2"))
                {
                    NewValueReceivedSemaphore.Release();
                }
            }
            catch (Exception ex)
            {
                Log($"{ex}");
            }
        }

        private static string ByteArrayToString(byte[] ba)
        {
            // Each byte takes five characters: "0x", two hex digits and a space.
            StringBuilder hex = new StringBuilder(ba.Length * 5);
            foreach (byte b in ba)
            {
                hex.AppendFormat("0x{0:x2} ", b);
            }

            return hex.ToString();
        }

        private static void Log(string message)
        {
            LogManager.DebugWriteLine($"{nameof(FiBleDevice)} {message}", "Com");
        }

        private static void LogVerbose(string message)
        {
            Log(message);
        }

        /// <summary>
        /// Counts the queued values that are available to the semaphore-based receive path.
        /// </summary>
        private readonly SemaphoreSlim NewValueReceivedSemaphore = new SemaphoreSlim(0);

        public void Write(byte[] msg)
        {
            // Runs fire-and-forget: the write result and any exception are not observed.
            _characteristic.WriteAsync(msg);
        }
        public bool GetMessage(out byte[] msg)
        {
            // Dequeues without waiting on the semaphore, which leaves its count higher than the
            // queue length.
            return _recievedQueue.TryDequeue(out msg);
        }
    }
}
