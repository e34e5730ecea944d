/*
 * Measurement record extending IBaseEntity, linked to its block by BlockId and carrying a
 * timestamp, picture, geographic position, sensor state id and comment.
 */
using System;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;

namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IMeasurement : IBaseEntity
    {
        int BlockId { get; set; }
        DateTime Timestamp { get; set; }
        byte[] Picture { get; set; }
        double Longitude { get; set; }
        double Latitude { get; set; }
        int SensorStateId { get; set; }
        string Comment { get; set; }
    }
}
