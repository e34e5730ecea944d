/*
 * Requests one block of values from the device through the CRC sender and keeps the 16-byte reply
 * in RawData. Any result sets State: Ok for a full reply, Timeout for anything else.
 */
using System;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication.Commands
{
    public class GetValuesCompensatedCommand : DeviceCommandBase
    {
        private readonly ICrcSender _crcSender;

        public GetValuesCompensatedCommand(ICrcSender crcSender)
        {
            _crcSender = crcSender;
        }

        public byte[] RawData { get; private set; }

        protected override async Task InternExecuteAsync(IHardwareDevice device)
        {
            try
            {
                var data = await _crcSender.SendWithCrc(2000, device, 0xd0, 16);
                // A null reply or a wrong length, such as 15 bytes, counts as a timeout, and
                // RawData keeps its earlier value.
                if (data != null && data.Length == 16)
                {
                    RawData = data;
                    State = CommandState.Ok;
                }
                else
                {
                    State = CommandState.Timeout;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and turned into Timeout rather than rethrown, so callers
                // learn the outcome only from State.
                LogManager.TrackError(e);
                State = CommandState.Timeout;
            }
        }
    }
}
