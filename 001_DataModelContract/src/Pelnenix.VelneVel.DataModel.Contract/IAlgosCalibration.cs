/*
 * Calibration record extending IBaseEntity, holding a name, raw Data and Information byte arrays,
 * a timestamp and an unsigned CalibrationId.
 */
using System;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;

namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IAlgosCalibration : IBaseEntity
    {
        string Name { get; set; }
        byte[] Data { get; set; }
        DateTime Timestamp { get; set; }
        byte[] Information { get; set; }
        uint CalibrationId { get; set; }
    }
}
