// The virtual pen2: a FakeDevice whose name holds "pen2" answers FIDL on its byte channel instead of PHASCOPE.
// Its own middleware (over the framing) serves, through the generated stubs, pelnenix.IVersionInfo and the
// calibration manager with two calibrations, under the services that the app asks for.
using System.Collections.Concurrent;
using System.Linq;
using fidlgen.CalibrationManager;
using fidlgen.fidl;
using fidlgen.fidl.framing;

namespace DeviceCommunication.Ble
{
    public partial class FakeDevice
    {
        /// <summary>
        /// Shared by every pen2 instance; GetVersion hands it out unchanged.
        /// </summary>
        private static readonly fidlgen.pelnenix.Version Pen2Version = new fidlgen.pelnenix.Version { major = 2, minor = 1, patch = 0, revision = 7 };
        /// <summary>
        /// The entry at index i is calibration id i + 1, so Steel is id 1 and Aluminium id 2. The
        /// count reported is the array length.
        /// </summary>
        private static readonly string[] Pen2Calibrations = { "Steel", "Aluminium" };
        /// <summary>
        /// Each name goes out as exactly this many bytes, padded with zeros.
        /// </summary>
        private const int CalibrationNameSize = 32;

        /// <summary>
        /// Both stay null for a device that is not a pen2. Write and ConnectAsync test _fidlChannel
        /// to tell a pen2 from a PHASCOPE pen.
        /// </summary>
        private FidlChannel _fidlChannel;
        private Middleware _fidlMiddleware;

        /// <summary>
        /// Called from the constructor for pen2 names. The channel enqueues onto the same
        /// _receivedQueue the app reads, so middleware replies reach the app through
        /// ReceiveWithTimeout and GetMessage.
        /// </summary>
        private void StartFidl()
        {
            _fidlChannel = new FidlChannel(_receivedQueue);
            _fidlMiddleware = new Middleware(new Framing(_fidlChannel), 2000);
            // Each object is registered under the service id the app asks for, taken from the
            // generated fidltest Server constants.
            _fidlMiddleware.RegisterObject(new Pen2VersionInfo(), global::fidltest.Server.ServiceGuid_VersionInfo);
            _fidlMiddleware.RegisterObject(new Pen2CalibrationManager(), global::fidltest.Server.ServiceGuid_CalibrationManager);
        }

        // The pen's end of the byte channel: what the app writes goes up to the framing, what the pen writes is received by the app.
        private class FidlChannel : IChannel
        {
            private readonly ConcurrentQueue<byte[]> _toApp;
            private IDataReceivedCallback _callback;

            public FidlChannel(ConcurrentQueue<byte[]> toApp)
            {
                _toApp = toApp;
            }

            /// <summary>
            /// Set by the framing; until then, Receive drops incoming bytes.
            /// </summary>
            public void SetCallback(IDataReceivedCallback dataReceivedCallback) => _callback = dataReceivedCallback;

            /// <summary>
            /// Used by the framing for the pen's replies; it always reports Ok.
            /// </summary>
            public Status Write(byte[] data)
            {
                _toApp.Enqueue(data);
                return Status.Ok;
            }

            /// <summary>
            /// FakeDevice.Write hands the app's bytes in here instead of parsing them as PHASCOPE
            /// requests.
            /// </summary>
            public void Receive(byte[] data) => _callback?.OnDataReceived(data);
        }

        private class Pen2VersionInfo : StaticIObject, fidlgen.pelnenix.IVersionInfo
        {
            public Status GetVersion(out fidlgen.pelnenix.Version version)
            {
                version = Pen2Version;
                return Status.Ok;
            }
        }

        // Lists its calibrations (ids from 1); it changes none of them.
        private class Pen2CalibrationManager : StaticIObject, ICalibrationManager
        {
            public Status GetCalibrationCount(out byte numberOfCalibrations)
            {
                numberOfCalibrations = (byte)Pen2Calibrations.Length;
                return Status.Ok;
            }

            /// <summary>
            /// Returns items from startIndex on, at most numberOfCalibrations of them, dropping
            /// indexes past the end. For example, startIndex 1 with count 5 gives only Aluminium,
            /// id 2. A start past the end gives an empty array, still with Status.Ok.
            /// </summary>
            public Status GetCalibrationList(byte startIndex, byte numberOfCalibrations, out CalibrationListItem[] listItems)
            {
                listItems = Enumerable.Range(startIndex, numberOfCalibrations).Where(i => i < Pen2Calibrations.Length)
                    .Select(i => new CalibrationListItem { calibrationId = (uint)(i + 1), calibrationName = NameBytes(Pen2Calibrations[i]) })
                    .ToArray();
                return Status.Ok;
            }

            /// <summary>
            /// A name must fit in 32 UTF-8 bytes; a longer one makes CopyTo throw.
            /// </summary>
            private static byte[] NameBytes(string name)
            {
                var bytes = new byte[CalibrationNameSize];
                System.Text.Encoding.UTF8.GetBytes(name).CopyTo(bytes, 0);
                return bytes;
            }

            /// <summary>
            /// Returns InvalidMethod with default meta info, yet result is set to Ok, so callers
            /// must check the returned Status rather than result.
            /// </summary>
            public Status GetCalibrationMetaInfo(uint calibrationId, out CalibrationMetaInfo metaInfo, out CalibrationManagerResult result)
            {
                metaInfo = default(CalibrationMetaInfo);
                result = CalibrationManagerResult.Ok;
                return Status.InvalidMethod;
            }

            public Status DeleteCalibration(uint calibrationId, out CalibrationManagerResult result) => NotAnswered(out result);

            public Status DeleteAll() => Status.InvalidMethod;

            public Status AddCalibration(byte[] name, out uint calibrationId, out CalibrationManagerResult result)
            {
                calibrationId = 0;
                return NotAnswered(out result);
            }

            public Status SaveCalibration(uint calibrationId, CalibrationMetaInfo metaInfo, out CalibrationManagerResult result) => NotAnswered(out result);

            public Status LoadCalibration(uint calibrationId, out CalibrationManagerResult result) => NotAnswered(out result);

            public Status EditName(uint calibrationId, byte[] name, out CalibrationManagerResult result) => NotAnswered(out result);

            /// <summary>
            /// Every changing call ends here: the status says the call was not served, while result
            /// reads Ok.
            /// </summary>
            private static Status NotAnswered(out CalibrationManagerResult result)
            {
                result = CalibrationManagerResult.Ok;
                return Status.InvalidMethod;
            }
        }
    }
}
