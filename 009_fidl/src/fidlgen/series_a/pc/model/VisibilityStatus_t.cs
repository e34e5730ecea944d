namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Defines when a reading shall be visible to the user
  /// </summary>
  public enum VisibilityStatus_t : uint
  {
    /// <summary>
    /// Visible is zero, so a reading defaults to visible.
    /// </summary>
    Visible = 0,
    Deleted = 1,
    Hidden = 2,
  }
}
