/*
 * A stored definition of a measured quantity: a name, two integer unit codes and the factor
 * between them. This class applies no conversion itself.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    [TableAttribute(1500)]
    public class ReadingType : BaseEntity, IRootEntity
    {
        public string Name { get; set; }

        public int AlgosUnit { get; set; }

        public int DisplayedUnit { get; set; }

        public double FactorfromAlgosUnitToDisplayUnit { get; set; }
    }
}
