namespace Pelnenix.VelneVel.DataModel.Impl
{
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
    using Pelnenix.VelneVel.DataModel.Contract;

    /// <summary>
    /// Deleting the calibration or the sensor removes this state. Product maps that reference it
    /// are then deleted, and measurements only lose their link.
    /// </summary>
    [TableAttribute(1400, "AlgosCalibrationId, SensorId")]
    public class SensorState : BaseEntity, IRootEntity
    {
        /// <summary>
        /// The reference to the current used calibartion
        /// </summary>        
        [ColumnAttribute(ReferenceTable = @"AlgosCalibration", NotNull = true, OnDeleteCascade = true)]
        public int AlgosCalibrationId { get; set; }

        /// <summary>
        /// Hold the reference to the sensor data object
        /// </summary>               
        [ColumnAttribute(ReferenceTable = @"Sensor", NotNull = true, OnDeleteCascade = true)]
        public int SensorId { get; set; }
    }
}
