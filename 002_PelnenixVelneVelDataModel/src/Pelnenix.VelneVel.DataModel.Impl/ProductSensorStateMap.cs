/*
 * A stored link from a product to a sensor state. ProductId is declared Unique, whereas
 * SensorStateId is not.
 */
namespace Pelnenix.VelneVel.DataModel.Impl
{
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
    using Pelnenix.VelneVel.DataModel.Contract;

    [TableAttribute(1900)]
    public class ProductSensorStateMap : BaseEntity, IRootEntity
    {
        /// <summary>
        /// This constructor copies both foreign ids but not the inherited ID. CopySensorStates then
        /// overwrites ProductId with the target product.
        /// </summary>
        public ProductSensorStateMap(ProductSensorStateMap objectToCopy)
        {
            SensorStateId = objectToCopy.SensorStateId;
            ProductId = objectToCopy.ProductId;
        }
        
        public ProductSensorStateMap(int productId, int sensorStateId)
        {
            ProductId = productId;
            SensorStateId = sensorStateId;
        }

        public ProductSensorStateMap()
        {
        }

        [ColumnAttribute(ReferenceTable = @"Product", NotNull = true, OnDeleteCascade = true, Unique = true)]
        public int ProductId { get; set; }

        [ColumnAttribute(ReferenceTable = @"SensorState", NotNull = true, OnDeleteCascade = true)]
        public int SensorStateId { get; set; }
    }
}
