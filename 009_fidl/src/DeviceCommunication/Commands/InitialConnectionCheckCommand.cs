/*
 * Waits up to 5000 for the device's first message after connecting. A reply whose first byte is
 * 'D' counts as success. Anything else publishes a no-response message and sets Timeout.
 */
using System;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using DeviceCommunication.Properties;
using Pelnenix.VelneVel.Tools.Contract;

namespace DeviceCommunication.Commands
{
    public class InitialConnectionCheckCommand : DeviceCommandBase
    {
        private readonly IMessenger _messenger;

        public InitialConnectionCheckCommand(IMessenger messenger)
        {
            _messenger = messenger;
        }

        protected override async Task InternExecuteAsync(IHardwareDevice device)
        {
            var ok = await device.ReceiveWithTimeout(5000);
            // A null reply, an empty reply or a wrong first byte all fail. Publishing the message
            // lets subscribers report it.
            if (ok == null || ok.Length < 1 || ok[0] != 'D')
            {
                _messenger.Publish(new BluetoothInfoMessage(Resources.NoResponseFromDevice));
                State = CommandState.Timeout;
                return;
            }

            // Extra bytes after the 'D' are logged as a connection problem. The command still ends
            // Ok, but only after a 10-second wait.
            if (ok.Length != 1)
            {
                var waitTime = TimeSpan.FromSeconds(10);
                Log($"Problem connecting to Device! Wait for {waitTime}");
                await Task.Delay(waitTime);
            }

            // Both success paths pause 100 ms before reporting Ok.
            await Task.Delay(100);

            State = CommandState.Ok;
        }
    }
}
