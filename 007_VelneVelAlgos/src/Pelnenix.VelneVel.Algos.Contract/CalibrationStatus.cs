namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Values 200 to 208 do not overlap NormalizationStatus (100 to 104), so a raw status number
    /// alone shows which process produced it.
    /// </summary>
    public enum CalibrationStatus
    {
        KalGetKal       = 200, // Kalibrierung läuft
        KalGetnStd      = 201, // warte auf Grundmaterialdicke
        KalTemp         = 202, // warte auf Temperatur
        KalNormLuft     = 203, // normiere bzw. messen Luftwert
        KalNormStep     = 204, // normiere bzw. messe einen Schritt
        KalNormEnde     = 205, // Normierung fertig; Schichtaufbau beginnen  
        KalStep         = 206, // Schritt fertig;   weiter zum nächsten 
        KalError        = 207, // Es ist ein Fehler aufgetreten
        KalEnde         = 208, // Kalibrierung einzelner Schritt fertig
    }
}
