using System;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    /// <summary>
    /// SerialNumber is NotNull and Unique, so two Sensor rows cannot share a serial number.
    /// </summary>
    [TableAttribute(1200)]
    public class Sensor : BaseEntity, IRootEntity
    {
        /// <summary>
        /// contains the Serial number of the associated Sensor.
        /// </summary>
        [ColumnAttribute(NotNull = true, Unique = true)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Contains an byte array with the sensor data
        /// </summary>
        public byte[] SensorData { get; set; }

        /// <summary>
        /// Contains an byte array with the ehancedTemperaturOffsetpar data
        /// </summary>
        public byte[] TempParamsRawData { get; set; }

        /// <summary>
        /// Creation time of the instance. It is also updated if the sensor info on the phone differs and gets updated
        /// </summary>       
        public DateTime LastConnection { get; set; }

        /// <summary>
        /// Some more info, can be set/saved by user
        /// </summary>
        public string Description { get; set; }
    }
}
