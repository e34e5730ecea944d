namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Describes the offset type. The nominal values for Coarse, Medium and Fine vary depending on the used device/probe type. They are predefined for internally supported and can be adjusted in VelneVel for USB probes.
  /// </summary>
  public enum OffsetType_t : uint
  {
    /// <summary>
    /// No is zero, so an unset offset type means no offset is applied.
    /// </summary>
    No = 0,
    Fine = 1,
    Medium = 2,
    Coarse = 3,
    Value = 4,
    OffsetByMeasure = 5,
  }
}
