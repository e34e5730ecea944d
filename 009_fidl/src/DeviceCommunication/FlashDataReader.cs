/*
 * Reads a file of known size from device flash in 18-byte blocks, sending each request through a
 * CRC-checked sender and publishing progress messages. ReadFile drives the loop, while
 * ReadAlgosFilePart sends one request and advances the read offset kept in a shared ReceiveHelper.
 * Any failed, null or short block makes ReadFile return null. GetFileCrc16 separately asks the
 * device for a 16-bit checksum over the first size bytes.
 */
using System.IO;
using DeviceCommunication.Contract;
using System.Threading.Tasks;
using DeviceCommunication.Contract.Messages;
using DeviceCommunication.Properties;
using System;
using System.Text;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication
{
  public class FlashDataReader : IFlashDataReader
  {
    private readonly ICrcSender _crcSender;
    private readonly IMessenger _messenger;

    /// <summary>
    /// Holds the destination buffer and the running offset. BytesRead is both the next write
    /// position and the offset sent with each request.
    /// </summary>
    private class ReceiveHelper
    {
      public byte[] RcvAlgFile { get; }

      public ReceiveHelper(int size)
      {
        RcvAlgFile = new byte[size];
      }

      public short BytesRead { get; set; } = 0;
    }

    private const byte ReadBlockSize = 18;

    public FlashDataReader(ICrcSender crcSender, IMessenger messenger)
    {
      _crcSender = crcSender;
      _messenger = messenger;
    }

    private async Task<bool> ReadAlgosFilePart(ICommunicationInterface communicationInterface, byte cmd, ReceiveHelper receiveHelper, byte blockSize)
    {
      byte[] readCmd;

      // BinaryWriter writes the short offset little-endian. Offset 36 with block 18 becomes the
      // request {18, 0x24, 0x00}.
      using (MemoryStream stream = new MemoryStream(2))
      using (BinaryWriter writer = new BinaryWriter(stream))
      {
        writer.Write(receiveHelper.BytesRead);
        readCmd = stream.ToArray();
      }

      readCmd = new[] { blockSize, readCmd[0], readCmd[1] };

      byte[] res;

      try
      {
        LogManager.DebugWriteLine($"Read alg file data from flash...");
        // The expected response length passed here is the block size, readCmd[0].
        res = await _crcSender.SendWithCrc(1000, communicationInterface, cmd, readCmd, readCmd[0]);
      }
      catch (Exception e)
      {
        LogManager.TrackError(e);
        return false;
      }

      // Only a response of exactly blockSize bytes is accepted. It is copied at the current
      // offset, and then the offset advances by that length.
      if (res?.Length == readCmd[0])
      {
        LogManager.DebugWriteLine($"Copy response to AlgFile - byte array (start pos {receiveHelper.BytesRead}, data length {res.Length}...");
        Array.Copy(res, 0, receiveHelper.RcvAlgFile, receiveHelper.BytesRead, res.Length);
        if (receiveHelper.BytesRead == 0)
        {
          // The first block is also logged as text.
          LogManager.DebugWriteLine("Device Name: " + Encoding.Default.GetString(res));
        }
        receiveHelper.BytesRead += (short)res.Length;
      }
      else
      {
        return false;
      }

      return true;
    }

    public async Task<byte[]> ReadFile(ICommunicationInterface communicationInterface, byte cmd, int size)
    {
      // Null is also the result of every failed read, so callers get the same value for zero size
      // and for failure.
      if (size == 0)
      {
        return null;
      }

      // Read Alg File from sense head 
      ReceiveHelper receiveHelper = new ReceiveHelper(size);

      _messenger.Publish(new BluetoothInfoMessage(Resources.connection_act_read_sensor_data));
      _messenger.Publish(new ProgressInfoMessage(0));

      // Full blocks are read while at least 18 bytes remain. For size 40, reads land at offsets 0
      // and 18, and then 36 > 22 ends the loop, leaving 4 bytes. For size 10, 0 <= -8 is false, so
      // only the remainder read runs.
      while (receiveHelper.BytesRead <= size - ReadBlockSize)
      {
        if (!await ReadAlgosFilePart(communicationInterface, cmd, receiveHelper, ReadBlockSize))
        {
          return null;
        }
        LogManager.DebugWriteLine($"Read {receiveHelper.BytesRead} from {size} bytes...");
        _messenger.Publish(new ProgressInfoMessage(receiveHelper.BytesRead, size));
      }

      if (receiveHelper.BytesRead < size)
      {
        // The last partial block asks for exactly the bytes that remain. It is skipped when size
        // is a multiple of 18.
        if (!await ReadAlgosFilePart(communicationInterface, cmd, receiveHelper, (byte)(size - receiveHelper.BytesRead)))
        {
          return null;
        }

        LogManager.DebugWriteLine($"Read {receiveHelper.BytesRead} from {size} bytes...");
      }
      LogManager.DebugWriteLine("Reading sensor data complete.");

      _messenger.Publish(new ProgressInfoMessage(receiveHelper.BytesRead, size));

      return receiveHelper.RcvAlgFile;
    }

    public async Task<ushort> GetFileCrc16(ICommunicationInterface communicationInterface, byte cmd, short size)
    {
      ushort crc = 0;
      byte[] read;
      byte[] cmdBytes;

      using (MemoryStream stream = new MemoryStream(2))
      using (BinaryWriter writer = new BinaryWriter(stream))
      {
        writer.Write(size);
        cmdBytes = stream.ToArray();
      }
      // The payload is a zero offset in two bytes followed by size as a little-endian short.
      byte[] offsetSize = new byte[4] { 0x00, 0x00, cmdBytes[0], cmdBytes[1] };


      // Exceptions from the sender reach the caller here, whereas ReadAlgosFilePart catches them
      // and returns false.
      read = await _crcSender.SendWithCrc(1000, communicationInterface, cmd, offsetSize, 2);
      if (read?.Length == 2)
      {
        byte[] crcArray;
        // The two response bytes are read back as a little-endian UInt16, so {0x34, 0x12} gives
        // 0x1234.
        using (MemoryStream stream = new MemoryStream(2))
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
          writer.Write(read[0]);
          writer.Write(read[1]);
          crcArray = stream.ToArray();
        }

        using (MemoryStream stream = new MemoryStream(crcArray))
        using (BinaryReader reader = new BinaryReader(stream))
        {
          crc = reader.ReadUInt16();
        }
      }
      else
      {
        LogManager.DebugWriteLine("Error requestung crc (response is null or has length != 2)");
      }

      // A response of the wrong length returns 0, the same value as a real checksum of 0.
      return crc;
    }
  }
}
