namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Defines the physical unit of values. The units defined in this FIDL are widely used in the VelneVel software stack.
  /// </summary>
  public enum Unit_t : uint
  {
    /// <summary>
    /// None is zero. Imperial units take 8, 9 and 11 among metric ones, so values do not group by
    /// system.
    /// </summary>
    None = 0,
    ThicknessMicrometer = 1,
    ThicknessMillimeter = 2,
    DeltaFerritePercent = 3,
    DeltaFerriteNumber = 4,
    ConductivityIacs = 5,
    TemperatureCelsius = 6,
    RelativeHumidity = 7,
    ThicknessMicroinch = 8,
    ThicknessMilliinch = 9,
    ConductivityMegaSiemensPerMeter = 10,
    TemperatureFahrenheit = 11,
    Customer = 12,
  }
}
