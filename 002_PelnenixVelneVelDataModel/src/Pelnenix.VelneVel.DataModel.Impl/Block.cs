/*
 * A stored block record tied to a product through ProductId, with tester, lot, mission, comment
 * and picture details. Every constructor stamps CreationTimestamp with the current time, and
 * MeasurementList lives in memory only.
 */
namespace Pelnenix.VelneVel.DataModel.Impl
{
    using System;
    using System.Collections.Generic;
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
    using Pelnenix.VelneVel.DataModel.Contract;
    using SQLite;
    using TableAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.TableAttribute;
    using ColumnAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.ColumnAttribute;

    [TableAttribute(1700)]
    public class Block : BaseEntity, IRootEntity, IBlock
    {
        #region Constructors
        /// <summary>
        /// This constructor chains to the parameterless one first, so CreationTimestamp is already
        /// set when TesterName is assigned.
        /// </summary>
        public Block(string userName) : this()
        {
            TesterName = userName;
        }

        public Block()
        {
            // DateTime.Now gives local time, not UTC.
            CreationTimestamp = DateTime.Now;
        }

        /// <summary>
        /// It sets ID directly, so the instance can stand for an existing row, but
        /// CreationTimestamp still receives the current time, not any stored one.
        /// </summary>
        public Block(int id, int productId) : this()
        {
            ID = id;
            ProductId = productId;
        }
        #endregion

        #region IBlock Member
        [ColumnAttribute(ReferenceTable = @"Product", NotNull = true, OnDeleteCascade = true)]
        public int ProductId { get; set; }

        public string TesterName { get; set; }

        public int? LotNumber { get; set; }

        public int? LotSize { get; set; }

        public int? MissionNumber { get; set; }

        public string Comment { get; set; }

        public byte[] Picture { get; set; }

        /// <summary>
        /// Ignore keeps sqlite-net from mapping this property, so the list is never stored with the
        /// block and stays null unless a caller fills it.
        /// </summary>
        [Ignore]
        [ColumnAttribute(false)]
        public IEnumerable<IMeasurement> MeasurementList { get; set; }

        /// <summary>
        /// is the timestamp of the creation of the membership for this product.
        /// </summary>
        public DateTime CreationTimestamp { get; set; }

        /// <summary>
        /// No constructor sets this value, so it stays DateTime.MinValue until something assigns
        /// it.
        /// </summary>
        public DateTime ClosingTimestamp { get; set; }
        #endregion
    }
}
