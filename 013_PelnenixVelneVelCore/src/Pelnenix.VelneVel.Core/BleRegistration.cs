/*
 * Registers a single IBluetoothLE instance in the Prism container. If the BLE plugin has no
 * implementation for the current platform, it logs the error and registers a FakeBle that does
 * nothing.
 */
using System;
using DeviceCommunication;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Prism.Ioc;

namespace Pelnenix.VelneVel.Core
{
    public class BleRegistration
    {
        public static void RegisterBle(IContainerRegistry containerRegistry)
        {
            IBluetoothLE bluetoothLE;
            try
            {
                // Throws NotImplementedException on platforms the plugin does not implement; the
                // catch below logs it and registration continues.
                bluetoothLE = CrossBluetoothLE.Current;
            }
            catch (NotImplementedException ex)
            {
                LogManager.TrackError(ex);
                bluetoothLE = new FakeBle();
            }

            // The type argument is inferred from the variable, so consumers resolve IBluetoothLE
            // whichever branch ran.
            containerRegistry.RegisterInstance(bluetoothLE);
        }

        /// <summary>
        /// Reports Bluetooth as absent: IsAvailable and IsOn are false, Adapter is null and State
        /// is Unavailable. Callers must check these before touching Adapter.
        /// </summary>
        private class FakeBle : IBluetoothLE
        {
            public bool IsAvailable { get; }

            public bool IsOn { get; }

            public IAdapter Adapter { get; }
            public event System.EventHandler<BluetoothStateChangedArgs> StateChanged;

            public BluetoothState State { get; } = BluetoothState.Unavailable;

            private void OnStateChanged(BluetoothStateChangedArgs e)
            {
                StateChanged?.Invoke(this, e);

            }
        }
    }
}
