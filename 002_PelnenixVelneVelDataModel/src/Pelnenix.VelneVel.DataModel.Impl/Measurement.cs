using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using System;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    [TableAttribute(2100)]
    public class Measurement : BaseEntity, IRootEntity, IMeasurement
    {
        /// <summary>
        /// Deleting a Block deletes its measurements, and Reading rows cascade from these in turn.
        /// </summary>
        [ColumnAttribute(ReferenceTable = @"Block", NotNull = true, OnDeleteCascade = true)]
        public int BlockId { get; set; }

        /// <summary>
        /// Contains the Date time structure that an measurement occurred
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// is the image of the test.
        /// </summary>
        public byte[] Picture { get; set; }

        /// <summary>
        /// Longitude and Latitude are plain doubles, and this class enforces no range and no unset
        /// marker.
        /// </summary>
        public double Longitude { get; set; }

        public double Latitude { get; set; }

        /// <summary>
        /// Contains the Sensor that the measuring was carried out
        /// </summary>
        [ColumnAttribute(ReferenceTable = @"SensorState", OnDeleteSetNull = true)]
        public int SensorStateId { get; set; }

        /// <summary>
        /// is the alphanumeric comment to the test.
        /// </summary>
        public string Comment { get; set; }
    }
}
