/*
 * Represents a device link: it adds identity, connection state, a connect and disconnect
 * lifecycle, and command execution on top of the raw byte interface it inherits.
 */
using System;
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IHardwareDevice: ICommunicationInterface
    {
        string Name { get; }

        PenDeviceState State { get; }

        Guid Id { get; }

        bool IsConnected { get; }

        /// <summary>
        /// Settable, unlike IsConnected, so callers can mark a connection attempt as being in
        /// progress.
        /// </summary>
        bool IsConnecting { get; set; }

        /// <summary>
        /// Typed equality overload for comparing two hardware devices, separate from object.Equals.
        /// </summary>
        bool Equals(IHardwareDevice other);

        Task<bool> ConnectAsync();

        Task<bool> DisconnectAsync();

        Task ExecuteCommandAsync(IDeviceCommand cmd);

        DeviceModel DeviceModel { get; set; }
    }
}
