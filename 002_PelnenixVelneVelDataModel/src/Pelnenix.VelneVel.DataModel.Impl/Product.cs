using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using SQLite;
using TableAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.TableAttribute;
using ColumnAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.ColumnAttribute;
using System;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    /// <summary>
    /// Order 1600: ClearAllTables deletes Block (1700) and ProductReadingTypeMap (2000) before this
    /// table.
    /// </summary>
    [TableAttribute(1600)]
    public class Product : BaseEntity, IProduct, IRootEntity
    {
        #region Constructors
        public Product()
        {
            CreationTimestamp = DateTime.Now;
        }

        /// <summary>
        /// The copy gets no ID, no Comment and a fresh CreationTimestamp, so Save inserts it as a
        /// new row. Description is copied unchanged and the column is unique, so it must be changed
        /// before saving or the insert fails and Save returns false. Picture refers to the same
        /// array as the source.
        /// </summary>
        public Product CopyInstance()
        {
            return new Product
            {
                ArticleNumber = ArticleNumber,
                Description = Description,
                BlockSize = BlockSize,
                AlgosAppDataId = AlgosAppDataId,
                AlgosMeasurementMode = AlgosMeasurementMode,
                Picture = Picture
            };
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Null stays null; otherwise the result is a separate array, so writes to one do not show
        /// in the other.
        /// </summary>
        private byte[] CopyByteArray(byte[] source)
        {
            if (source == null)
            {
                return null;
            }

            var dest = new byte[source.Length];
            source.CopyTo(dest, 0);
            return dest;
        }
        #endregion

        /// <summary>
        /// is the package number that an article number belongs to.
        /// </summary>
        public int? ArticleNumber { get; set; }

        /// <summary>
        /// is a short text, which must be unique, because it represents the product name.
        /// </summary>
        [ColumnAttribute(NotNull = true, Unique = true)]
        public string Description { get; set; }

        /// <summary>
        /// s an alphanumeric string with additional comments for a product.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// is the predefined number of measurements if a block must be closed.
        /// If this number is 0, no block is handled
        /// </summary>
        public int BlockSize { get; set; }

        public int AlgosAppDataId { get; set; }

        /// <summary>
        /// Will be saved to a product in the database.
        /// Values 0: FL, 1: alu
        /// </summary>
        public int AlgosMeasurementMode { get; set; }

        public DateTime CreationTimestamp { get; set; }

        public byte[] Picture { get; set; }
    }
}
