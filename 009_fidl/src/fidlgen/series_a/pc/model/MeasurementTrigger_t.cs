namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Indicates what shall trigger a thickness measurement.
  /// This enum is used in many configuration objects as a configurable parameter.
  /// </summary>
  public enum MeasurementTrigger_t : uint
  {
    /// <summary>
    /// ByProbe is zero, so an unset trigger field means triggering by probe.
    /// </summary>
    ByProbe = 0,
    ExternalStart = 1,
    ProbeAndExternalStart = 2,
  }
}
