/*
 * Normalization display kinds numbered from 100, so NormXn is 101 and NormA 104.
 */
namespace Pelnenix.VelneVel.Algos.Contract
{
    public enum NormAnzeige
    {
        NormX = 100,
        NormXn,
        NormD,
        NormK,
        NormA
    }
}
