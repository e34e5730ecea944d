namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Describes the mains frequency.
  /// </summary>
  public enum NetFrequency50_60Hz_t : uint
  {
    /// <summary>
    /// Zero, the default for an unset field, means 50 Hz mains.
    /// </summary>
    NetFrequency50Hz = 0,
    NetFrequency60Hz = 1,
  }
}
