namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Describes the time format for a clock device.
  /// </summary>
  public enum TimeFormat_t : uint
  {
    /// <summary>
    /// Zero selects the 24-hour format, making it the default.
    /// </summary>
    TimeFormat24 = 0,
    TimeFormat12 = 1,
  }
}
