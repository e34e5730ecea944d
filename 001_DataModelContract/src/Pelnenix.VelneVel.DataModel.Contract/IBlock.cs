/*
 * Block record extending IBaseEntity that links to a product by ProductId and groups its
 * measurements through MeasurementList.
 */
using System;
using System.Collections.Generic;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;

namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IBlock : IBaseEntity
    {
        int ProductId { get; set; }
        string TesterName { get; set; }
        /// <summary>
        /// The lot and mission fields are nullable, so a block may have none of them.
        /// </summary>
        int? LotNumber { get; set; }
        int? LotSize { get; set; }
        int? MissionNumber { get; set; }
        string Comment { get; set; }
        byte[] Picture { get; set; }
        /// <summary>
        /// This is an IEnumerable, so callers can read the sequence but must assign a new one to
        /// change it.
        /// </summary>
        IEnumerable<IMeasurement> MeasurementList { get; set; }

        DateTime CreationTimestamp { get; set; }
        DateTime ClosingTimestamp { get; set; }
    }
}
