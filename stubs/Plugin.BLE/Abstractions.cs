// Stand-in for Plugin.BLE.Abstractions: the enums, event arguments and exceptions that the callers name.
using System;
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions
{
    /// <summary>
    /// Has fewer members than Plugin.BLE, which also has Unknown, TurningOn and TurningOff, so the
    /// numeric values differ from the library's.
    /// </summary>
    public enum BluetoothState
    {
        Unavailable,
        Unauthorized,
        On,
        Off
    }

    // Order matters: FiBleDevice casts it to PenDeviceState.
    public enum DeviceState
    {
        Disconnected,
        Connecting,
        Connected,
        Limited
    }

    public enum ScanMode
    {
        LowLatency
    }

    [Flags]
    public enum CharacteristicPropertyType
    {
        Read = 2,
        Write = 8,
        Notify = 16
    }
}

namespace Plugin.BLE.Abstractions.EventArgs
{
    public class BluetoothStateChangedArgs : System.EventArgs
    {
        public BluetoothStateChangedArgs(BluetoothState oldState, BluetoothState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public BluetoothState OldState { get; }
        public BluetoothState NewState { get; }
    }

    public class DeviceEventArgs : System.EventArgs
    {
        public IDevice Device { get; set; }
    }

    public class CharacteristicUpdatedEventArgs : System.EventArgs
    {
        public CharacteristicUpdatedEventArgs(ICharacteristic characteristic)
        {
            Characteristic = characteristic;
        }

        public ICharacteristic Characteristic { get; }
    }
}

namespace Plugin.BLE.Abstractions.Exceptions
{
    public class DeviceConnectionException : Exception
    {
        public DeviceConnectionException(string message) : base(message)
        {
        }
    }
}
