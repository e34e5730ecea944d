namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Defines all possible restriction levels according to SSPC-PA2.
  /// </summary>
  public enum SspcPa2RestrictionLevel_t : uint
  {
    /// <summary>
    /// None is zero and therefore the default restriction level.
    /// </summary>
    None = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
  }
}
