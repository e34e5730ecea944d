namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Defines the possible measurement modes for the scan sequence.
  /// </summary>
  public enum ScanMeasurementMode_t : uint
  {
    /// <summary>
    /// Numbers, at zero, is the mode an unset field yields.
    /// </summary>
    Numbers = 0,
    Interval = 1,
  }
}
