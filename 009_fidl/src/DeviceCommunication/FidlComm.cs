/*
 * Connects a hardware device to a channel that a framing layer writes through and reads from.
 * Write splits outgoing bytes into chunks of at most 20 and writes them in order, reporting
 * Offline if any write throws. A background thread, started by whoever owns the instance, polls
 * the device and passes each non-empty message to the callback set through SetCallback. The
 * polling thread reads that callback field without locking.
 */
using DeviceCommunication.Contract;
using fidlgen;
using fidlgen.fidl;
using fidlgen.osal.Thread;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DeviceCommunication
{
  public class FidlComm : StaticIObject, IThreadAddOn, IChannel, GetValueCallback, IObject
  {
    private readonly IHardwareDevice _bleDevice;
    private IDataReceivedCallback _dataReceivedCallback;

    public Thread GetThread { get; }

    public FidlComm(IHardwareDevice bleDevice)
    {
      _bleDevice = bleDevice;
      GetThread = new Thread(Run);
    }

    public void SetCallback(IDataReceivedCallback dataReceivedCallback) => _dataReceivedCallback = dataReceivedCallback;

    public Status Write(byte[] data)
    {
      Status status = Status.Ok;
      ByteArrayToString(data);

      try
      {
        // Writing stops at the first exception, so the packages before it have already reached the
        // device.
        foreach (var package in TransformToPackages(data, 20))
        {
          _bleDevice.Write(package);
        }
      }
      catch (Exception)
      {
        status = Status.Offline;
      }

      return status;
    }

    private List<byte[]> TransformToPackages(byte[] data, int packageSize)
    {
      // A short array is returned as the same instance, not copied. An empty array gives one empty
      // package.
      if (data.Length < packageSize)
      {
        return new List<byte[]> { data };
      }

      List<byte[]> packages = new List<byte[]>();

      for (var i = 0; i < data.Length; i += packageSize)
      {
        // For 45 bytes the loop cuts 20, 20 and 5. For exactly 40 bytes it cuts 20 and 20, because
        // i reaches 40 and the loop ends.
        int bytesToRead = data.Length - i > packageSize ? packageSize : data.Length - i;

        var bytes = new byte[bytesToRead];
        Array.Copy(data, i, bytes, 0, bytesToRead);

        packages.Add(bytes);
      }

      return packages;
    }

    /// <summary>
    /// Thread run loop that executes in the background and receives data from FiDevice via BLE.
    /// If data are available the callback interface IDataReceivedCallback is triggered.
    /// </summary>
    private void Run()
    {
      // Every exception is caught inside the loop, so only a stop request ends polling.
      while (!GetThread.StopRequested)
      {
        try
        {
          var data = Read();

          if (data != null && data.Length > 0 && _dataReceivedCallback != null)
          {
            ByteArrayToString(data);
            _dataReceivedCallback.OnDataReceived(data);
          }

          // The pause only runs when the read did not throw. After an exception the loop tries
          // again at once.
          System.Threading.Thread.Sleep(200);
        }
        catch (TimeoutException)
        {
        }
        catch (Exception)
        {
        }
      }
    }

    private byte[] Read()
    {
      // Null stands for no data, whether GetMessage returned false or an empty or null message.
      if (_bleDevice.GetMessage(out var returnValue) && returnValue != null && returnValue.Length > 0)
      {
        ByteArrayToString(returnValue);
        return returnValue;
      }

      return null;
    }

    public static string ByteArrayToString(byte[] ba)
    {
      if (ba == null || ba.Length < 1)
      {
        return string.Empty;
      }

      // Each byte takes five characters, "0x", two hex digits and a space. So {0x0A, 0xFF} gives
      // "0x0a 0xff " with a trailing space.
      StringBuilder builder = new StringBuilder(ba.Length * 5);

      foreach (byte b in ba)
      {
        builder.AppendFormat("0x{0:x2} ", b);
      }

      return builder.ToString();
    }

    public void NewValue(byte fidlNumberOfValues, fidlgen.Algos.MeasurementResult[] fidlMeasurementResults)
    {
      for (int i = 0; i < fidlNumberOfValues; i++)
      {
      }
    }

    public void CalcError(fidlgen.Algos.CalcErrorStatus fidlErrorStatus)
    {
    }
  }
}
