namespace Pelnenix.VelneVel.Algos.Contract
{
    public enum Basiseinheit
    {
        AlgosRsBeNone = 0, // keine Basiseinheit
        AlgosRsBeUm,       // alte Scale Dialog 
        AlgosRsBeMm,       // Scale Dialog millimeter
        AlgosRsBeCm,       // Scale Dialog zentimeter 
        AlgosRsBeFe,       // Scale Dialog ferro
        AlgosRsBeFn,       // Scale Dialog ferro-nicht
        AlgosRsBeIacs,     // Scale Dialog conductivity percent IACS
        /// <summary>
        /// An end marker for the self test, not a real unit. Keep it last so it stays one past the
        /// real units.
        /// </summary>
        AlgosRsBeLetzter   // letzte Basiseinheit für Selftest
    }
}
