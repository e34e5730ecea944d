namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Different types of XDIS Clients.
  /// </summary>
  public enum MeasurementUnitType_t : uint
  {
    /// <summary>
    /// Numbers are explicit, so a new client type needs a new value rather than reordering.
    /// </summary>
    Thickness = 0,
    Profile = 1,
    Climate = 2,
    Ferrit = 3,
    Conductivity = 4,
    Anotest = 5,
  }
}
