/*
 * A stored calibration record. It pairs a name, a timestamp and a CalibrationId separate from the
 * inherited ID with two raw byte payloads, Data and Information, which this class never
 * interprets.
 */
namespace Pelnenix.VelneVel.DataModel.Impl
{
    using System;
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
    using Pelnenix.VelneVel.DataModel.Contract;

    [TableAttribute(1300)]
    public class AlgosCalibration : BaseEntity, IRootEntity, IAlgosCalibration
    {
        #region IAlgosCalibration Member
        public string Name { get; set; }
       
        public byte[] Data { get; set; }
        
        public DateTime Timestamp { get; set; }

        public byte[] Information { get; set; }
        
        public uint CalibrationId { get; set; }
        #endregion
    }
}
