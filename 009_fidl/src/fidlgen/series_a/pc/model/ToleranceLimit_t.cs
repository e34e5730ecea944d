namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Describes whether tolerance limits are used and which mode is in effect.
  /// </summary>
  public enum ToleranceLimit_t : uint
  {
    /// <summary>
    /// No is zero, so tolerance limits are off unless a mode is set.
    /// </summary>
    No = 0,
    TolLimBoth = 1,
    TolLimOnlyLower = 2,
    TolLimNdft = 3,
    TolLimNdftDftMax = 4,
    SspcPa2RestrictionLevel = 5,
  }
}
