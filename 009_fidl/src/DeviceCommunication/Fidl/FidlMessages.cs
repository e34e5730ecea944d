// Messages that a FIDL pen (pen2) publishes: its version and its calibration list.
namespace DeviceCommunication.Fidl
{
    /// <summary>
    /// Carries the version that a pen reported.
    /// </summary>
    public class FidlVersionMessage
    {
        public fidlgen.pelnenix.Version Version { get; }

        public FidlVersionMessage(fidlgen.pelnenix.Version version)
        {
            Version = version;
        }
    }

    public class FidlGetCalibrationsMessage
    {
        public fidlgen.CalibrationManager.CalibrationListItem[] Calibrations { get; }

        /// <summary>
        /// The array reference is stored as given; it is neither copied nor checked for null.
        /// </summary>
        public FidlGetCalibrationsMessage(fidlgen.CalibrationManager.CalibrationListItem[] calibrations)
        {
            Calibrations = calibrations;
        }
    }
}
