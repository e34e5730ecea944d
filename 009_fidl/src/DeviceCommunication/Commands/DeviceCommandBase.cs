// Base of the pen's commands: runs one command on a device and keeps its state.
using System;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication.Commands
{
    public abstract class DeviceCommandBase : IDeviceCommand
    {
        public CommandState State { get; protected set; } = CommandState.NotStarted;

        public async Task ExecuteAsync(IHardwareDevice fiBleDevice)
        {
            State = CommandState.Started;
            try
            {
                await InternExecuteAsync(fiBleDevice);

                // A command that sets no state of its own has done its work when it returns.
                if (State == CommandState.Started)
                {
                    State = CommandState.Ok;
                }
            }
            catch (Exception e)
            {
                LogManager.TrackError(e, GetType().Name);
                State = CommandState.Failed;
            }
        }

        public bool HasError()
        {
            return State != CommandState.Ok;
        }

        protected abstract Task InternExecuteAsync(IHardwareDevice device);

        protected void Log(string message)
        {
            LogManager.DebugWriteLine(GetType().Name + " " + message, "Com");
        }
    }
}
