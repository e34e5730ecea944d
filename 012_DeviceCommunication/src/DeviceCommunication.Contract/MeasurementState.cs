namespace DeviceCommunication.Contract
{
    /// <summary>
    /// Reported for each device through MeasuringStateMessage.
    /// </summary>
    public enum MeasurementState
    {
        //Messung an der Luft
        Air,
        //Bewegung nach oben
        MoveUp,
        //Bewegung nach unten
        MoveDown,
        //Im Zielbereich
        Target,
    }
}
