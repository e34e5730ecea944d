/*
 * Names three choices, S_EW, S_BLK and S_SIGMADACH, in the statistics namespace.
 */
namespace Pelnenix.VelneVel.Tools.Contract.Statistics
{
    public enum STREUUNG_CP_CPK
    {
        S_EW,
        S_BLK,
        S_SIGMADACH
    };
}
