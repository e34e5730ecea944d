namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Describes the terminology used, depending on the targeted industry.
  /// </summary>
  public enum Terminology_t : uint
  {
    /// <summary>
    /// Industrial, at zero, is the terminology an unset value gives.
    /// </summary>
    Industrial = 0,
    Corrosion = 1,
  }
}
