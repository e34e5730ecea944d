namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Includes all status values to be set by any XDIS client to mark a reading as valid or invalid.
  /// We need to distinguish anotest, thickness and profile. Every value is marked with its target usage type.
  /// To make clear that the same values might be reused in different application groups.
  /// </summary>
  public enum ReadingStatus : uint
  {
    /// <summary>
    /// OK is zero, so a default-initialized status reads as OK.
    /// </summary>
    OK = 0,
    UNKNOWN = 1,
    XN_E_NORMIERUNG = 2,
    XN_NORULE = 3,
    XN_E_X0_XS0 = 4,
    XN_E_X0_XS = 5,
    XN_E_PHI0_PHIS = 6,
    XN_E_PHI0_0 = 7,
    XN_E_PHI_0 = 8,
    D_E_NORULE = 9,
    D_E_XN_099999 = 10,
    D_E_XN_0001 = 11,
    D_E_Y_0 = 12,
    D_E_XN_NEGATIV = 13,
    D_E_XN_09998 = 14,
    D_E_XNMAGNA_SIGNIF = 15,
    D_E_XNEDDY_SIGNIF = 16,
    D_E_DTS_OBEN = 17,
    D_E_DTS_UNTEN = 18,
    D_E_MASTKAL_FEHLT = 19,
    /// <summary>
    /// This member is 27, the highest value, though listed within its group; 20 to 26 follow below,
    /// so a new status needs a number above 27.
    /// </summary>
    D_E_FESTGEZURRT = 27,
    K_E_NORULE = 20,
    K_E_BETA1_0 = 21,
    K_E_BETA2_0 = 22,
    K_E_ANZKORRSTD_1 = 23,
    K_E_ANZKORRSTD_4 = 24,
    A_E_NORULE = 25,
    A_MESSBEREICH = 26,
  }
}
