namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Includes all user interface types defined by us as well as the ones for third party plugins.
  /// </summary>
  public enum MeasurementViewType_t : uint
  {
    /// <summary>
    /// Explicit numbers keep each view's value stable even if members are moved.
    /// </summary>
    Simple = 0,
    Chart = 1,
    Statistics = 2,
    Iso19840 = 3,
    SspcPa2 = 4,
    ImoPspc = 5,
  }
}
