namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Values 100 to 104 stay apart from CalibrationStatus (200 to 208).
    /// </summary>
    public enum NormalizationStatus
    {
        NormLuft    = 100, // warte auf Luftimpulse
        NormTemp    = 101, // warte auf Temperatur
        NormStep    = 102, // warte auf Schritt
        NormError   = 103, // ein Fehler ist aufgetreten
        NormEnde    = 104, // Normierung ist fertig
    }
}
