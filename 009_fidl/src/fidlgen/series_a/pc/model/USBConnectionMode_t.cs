namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Describes which operation mode shall be used for XDIS client communication if an USB connection is present.
  /// </summary>
  public enum USBConnectionMode_t : uint
  {
    /// <summary>
    /// NoModeSet is zero, so an uninitialized field reads as no mode.
    /// </summary>
    NoModeSet = 0,
    VcpFidl = 1,
    VcpCsv = 2,
    Hid = 3,
    Msd = 4,
  }
}
