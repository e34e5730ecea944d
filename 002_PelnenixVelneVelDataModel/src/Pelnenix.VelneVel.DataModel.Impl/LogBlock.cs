/*
 * A stored entry recording an integer State of one Block at a Timestamp. Unlike its neighbours, it
 * implements neither IRootEntity nor a model interface.
 */
namespace Pelnenix.VelneVel.DataModel.Impl
{
    using System;
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;

    [TableAttribute(1800)]
    public class LogBlock : BaseEntity
    {
        [ColumnAttribute(ReferenceTable = @"Block", NotNull = true, OnDeleteCascade = true)]
        public int BlockId { get; set; }

        public DateTime Timestamp { get; set; }

        public int State { get; set; }
    }
}
