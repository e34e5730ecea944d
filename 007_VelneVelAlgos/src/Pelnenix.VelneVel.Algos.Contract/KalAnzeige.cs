/*
 * Calibration display kinds numbered from 100, so KalXn is 101 and KalA 104.
 */
namespace Pelnenix.VelneVel.Algos.Contract
{
    public enum KalAnzeige
    {
        KalX = 100,
        KalXn,
        KalD,
        KalK,
        KalA
    }
}
