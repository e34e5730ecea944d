using System;
namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Defines the zero method (measurement algorithm). That is, it is defined which layer serves as reference (base) for the measuring algorithm.
  /// </summary>
  public enum Method_t : Int32
  {
    /// <summary>
    /// Unlike the sibling enums this one is signed Int32; None, at zero, is the default.
    /// </summary>
    None = 0,
    Flexible = 1,
    ZeroOnly = 2,
    OneFoil = 3,
    ZeroOneFoil = 4,
    TwoFoils = 5,
    ZeroTwoFoils = 6,
  }
}
