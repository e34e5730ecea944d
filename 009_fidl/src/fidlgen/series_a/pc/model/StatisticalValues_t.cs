namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Indicates over which measurements statistical values shall be determined.
  /// </summary>
  public enum StatisticalValues_t : uint
  {
    /// <summary>
    /// BATCH is zero, the default; BLOCK has to be set explicitly.
    /// </summary>
    BATCH = 0,
    BLOCK = 1,
  }
}
