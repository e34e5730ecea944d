namespace Pelnenix.VelneVel.DataModel.Impl
{
    // The unit in which the algorithm delivers its values (ReadingType.AlgosUnit).
    public enum AlgosUnitEnum
    {
        /// <summary>
        /// Mass is 0, the default of an unset int field, so a value never assigned reads as Mass.
        /// </summary>
        Mass = 0
    }
}
