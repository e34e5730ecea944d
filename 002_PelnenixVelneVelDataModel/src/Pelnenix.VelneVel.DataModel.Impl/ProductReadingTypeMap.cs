/*
 * A stored link between a product and a reading type, carrying tolerances, display precision and
 * an index. Callers use the double tolerance properties, which map NaN to a null stored value and
 * back. Only the nullable Internal properties are written to the database.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using SQLite;
using TableAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.TableAttribute;
using ColumnAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.ColumnAttribute;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    [TableAttribute(2000)]
    public class ProductReadingTypeMap : BaseEntity, IRootEntity
    {
        #region Constructors
        public ProductReadingTypeMap()
        {
        }

        /// <summary>
        /// This copy constructor copies every mapped value except the inherited ID, so the copy
        /// never carries the source's ID. The tolerances pass through the wrappers without change:
        /// a null becomes NaN, which becomes null again.
        /// </summary>
        public ProductReadingTypeMap(ProductReadingTypeMap objectToCopy)
        {
            ProductId = objectToCopy.ProductId;
            ReadingTypeId = objectToCopy.ReadingTypeId;
            DisplayPrecision = objectToCopy.DisplayPrecision;
            ToleranceBottom = objectToCopy.ToleranceBottom;
            ToleranceTop = objectToCopy.ToleranceTop;
            ProductReadingTypeIndex = objectToCopy.ProductReadingTypeIndex;
        }
        #endregion

        [ColumnAttribute(ReferenceTable = @"Product", NotNull = true, OnDeleteCascade = true)]
        public int ProductId { get; set; }

        [ColumnAttribute(ReferenceTable = @"ReadingType", NotNull = true, OnDeleteCascade = true)]
        public int ReadingTypeId { get; set; }

        [ColumnAttribute(false)]
        [Ignore]
        public double ToleranceTop
        {
            // Example: a stored null reads as double.NaN, and a stored 2.5 reads as 2.5.
            get { return InternalToleranceTop.HasValue ? InternalToleranceTop.GetValueOrDefault() : double.NaN; }
            // NaN becomes null, so the column holds no value. Any other double, including the
            // infinities, is stored unchanged.
            set { InternalToleranceTop = !double.IsNaN(value) ? value : (double?)null; }
        }

        /// <summary>
        /// This is the stored column behind ToleranceTop; a null here shows up as NaN through
        /// ToleranceTop.
        /// </summary>
        public double? InternalToleranceTop { get; set; }

        [ColumnAttribute(false)]
        [Ignore]
        public double ToleranceBottom
        {
            // This getter and the setter below follow the same NaN-to-null mapping as
            // ToleranceTop, backed by InternalToleranceBottom.
            get { return InternalToleranceBottom.HasValue ? InternalToleranceBottom.GetValueOrDefault() : double.NaN; }
            set { InternalToleranceBottom = !double.IsNaN(value) ? value : (double?)null; }
        }

        public double? InternalToleranceBottom { get; set; }

        public DisplayPrecisions DisplayPrecision { get; set; }

        public int ProductReadingTypeIndex { get; set; }
    }
}
