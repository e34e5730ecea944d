/*
 * Sends a command frame made of a command byte, an argument-count byte and the arguments to a
 * device over an ICommunicationInterface, and returns the payload bytes of the reply. Frames with
 * at most one argument go out in one transfer with a CRC8 appended. Longer frames go through
 * SendWithCrcLong, which sends the frame in 4-byte pieces, checks a one-byte CRC8 echo for each
 * piece, and then sends the frame's CRC16. In both paths the reply must have exactly the requested
 * length and end in a valid CRC16 over the bytes before it, or an exception is thrown.
 */
using System;
using DeviceCommunication.Contract;
using System.Threading.Tasks;

namespace DeviceCommunication
{
    public class CrcSender : ICrcSender
    {

        /// <summary>
        /// Each piece must be answered by one byte equal to the piece's CRC8; a CRC8 equal to '$'
        /// is expected incremented by one. A missing or wrong echo throws before any later piece is
        /// sent. Example: 5 arguments give a 7-byte frame, sent as bytes 0-3, then the 3-byte
        /// remainder 4-6, then the two CRC16 bytes.
        /// </summary>
        private static async Task<byte[]> SendWithCrcLong(int timeout, ICommunicationInterface communicationInterface, byte cmd, byte[] sndArgs, ushort nbRcvArgs)
        {
            // build send buffer
            var tmpBuffer = new byte[sndArgs.Length + 2];
            tmpBuffer[0] = cmd;
            tmpBuffer[1] = (byte)sndArgs.Length;
            Array.Copy(sndArgs, 0, tmpBuffer, 2, sndArgs.Length);

            // Only the two trailing CRC16 bytes of sndbuffer are used; the frame body itself is
            // sent from tmpBuffer.
            var sndbuffer = CrcUtils.AddCrc16(tmpBuffer);

            // The reply length is the payload plus two CRC16 bytes, with one extra byte when no
            // payload is requested. A zero-payload reply is therefore 3 bytes, the minimum length
            // that CheckCrc16 accepts.
            int nbRcv = nbRcvArgs + 2;
            if (nbRcvArgs == 0)
            {
                nbRcv++;
            }

            var rcvArgs = new byte[nbRcvArgs];

            //handle sending up to 255 bytes
            int toSend = tmpBuffer.Length;
            int sent = 0;
            while (sent + 4 <= toSend)
            {
                var tmpArray = new byte[4];
                for (var i = 0; i < tmpArray.Length; i++)
                {
                    tmpArray[i] = tmpBuffer[i + sent];
                }
                sent += tmpArray.Length;

                var rcvBuffer = await communicationInterface.SendReceiveWithTimeout(timeout, tmpArray, 1);
                if (rcvBuffer != null && rcvBuffer.Length == 1)
                {
                    byte crc = CrcUtils.CalculateCrc8(tmpArray);
                    //reserved for EOL of ascii encoding of packages
                    if (crc == '$')
                    {
                        crc++;
                    }

                    if (crc != rcvBuffer[0])
                    {
                        throw new Exception("Incorrect CRC, corrupted data");
                    }
                }
                else
                {
                    throw new Exception(string.Format("CMD: {0} - buffer is empty or invalid", cmd));
                }
            }

            //remaining data
            if (toSend % 4 > 0)
            {
                var tmpArray = new byte[toSend % 4];
                for (var i = 0; i < toSend % 4; i++)
                {
                    tmpArray[i] = tmpBuffer[i + sent];
                }

                var remainingRcvBuffer = await communicationInterface.SendReceiveWithTimeout(timeout, tmpArray, 1);

                if (remainingRcvBuffer != null && remainingRcvBuffer.Length == 1)
                {
                    byte crc = CrcUtils.CalculateCrc8(tmpArray);
                    //reserved for EOL of ascii encoding of packages
                    if (crc == '$')
                    {
                        crc++;
                    }
                    if (crc != remainingRcvBuffer[0])
                    {
                        throw new Exception("Incorrect CRC, corrupted data");
                    }
                }
                else
                {
                    throw new Exception(string.Format("CMD: {0} - buffer is empty or invalid", cmd));
                }
            }

            // The two CRC16 bytes go out in the reverse of the order AddCrc16 stored them. Only
            // this last transfer returns the full reply of nbRcv bytes.
            var finalBuffer = new byte[] { sndbuffer[sndbuffer.Length - 1], sndbuffer[sndbuffer.Length - 2] };

            var rcvBuffer2 = await communicationInterface.SendReceiveWithTimeout(timeout, finalBuffer, nbRcv);

            if (rcvBuffer2 != null && rcvBuffer2.Length == nbRcv)
            {
                if (!CrcUtils.CheckCrc16(rcvBuffer2))
                {
                    throw new Exception("Incorrect CRC, corrupted data");
                }

                //copy rcv data from buffer to var
                if (nbRcvArgs > 0)
                {
                    // The payload is the front of the reply; the trailing CRC16 bytes and, for an
                    // empty payload, the extra byte are dropped.
                    Array.Copy(rcvBuffer2, 0, rcvArgs, 0, nbRcvArgs);
                }

                return rcvArgs;
            }
            else
            {
                throw new Exception(string.Format("CMD: {0} - buffer is empty or invalid", cmd));
            }
        }


        public async Task<byte[]> SendWithCrc(int timeout, ICommunicationInterface communicationInterface, byte cmd, byte[] sndArgs, ushort nbRcvArgs)
        {
            // Frames with two or more arguments take the chunked path. Zero or one argument, as
            // with the overload below, fits in a single transfer.
            if (sndArgs.Length > 1)
            {
                return await SendWithCrcLong(timeout, communicationInterface, cmd, sndArgs, nbRcvArgs);
            }

            //build send buffer
            var sndBuffer = new byte[sndArgs.Length + 2];
            sndBuffer[0] = cmd;
            sndBuffer[1] = (byte)sndArgs.Length;
            Array.Copy(sndArgs, 0, sndBuffer, 2, sndArgs.Length);

            // Single-transfer frames carry a CRC8 instead of a CRC16. For example, a command with
            // no arguments is sent as 3 bytes: cmd, 0, CRC8.
            var crcCmd = CrcUtils.AddCrc8(sndBuffer);
            
            //at least crc required
            int bytesToRead = nbRcvArgs + 2;
            if (nbRcvArgs == 0)
            {
                bytesToRead++;
            }

            //prepare rcv data
            byte[] rcvArgs = new byte[nbRcvArgs];

            // The reply must be exactly bytesToRead bytes long. Null or any other length leads to
            // the exception below, which names the command in hex.
            var rcvBuffer = await communicationInterface.SendReceiveWithTimeout(timeout, crcCmd, bytesToRead);

            if (rcvBuffer != null && rcvBuffer.Length == bytesToRead)
            {
                if (!CrcUtils.CheckCrc16(rcvBuffer))
                {
                    throw new Exception("Incorrect CRC, corrupted data");
                }

                //copy rcv data from buffer to var
                if (nbRcvArgs > 0)
                {
                    Array.Copy(rcvBuffer, 0, rcvArgs, 0, nbRcvArgs);
                }

                return rcvArgs;
            }
            else
            {
                string text = "Received data is invalid for cmd " + "0x" + cmd.ToString("x2") + ". ";
                if (rcvBuffer == null)
                {
                    text += "rcvBuffer is null.";
                }
                else
                {
                    text += "rcvBuffer as a length of: " + rcvBuffer.Length + " instead of " + bytesToRead;
                }

                throw new Exception(text);
            }
        }

        /// <summary>
        /// Overload for commands without arguments: the empty argument array always takes the
        /// single-transfer path.
        /// </summary>
        public async Task<byte[]> SendWithCrc(int timeout, ICommunicationInterface communicationInterface, byte cmd, ushort nbRcvArgs = 0)
        {
            return await SendWithCrc(timeout, communicationInterface, cmd, new byte[] { }, nbRcvArgs);
        }

    }
}
