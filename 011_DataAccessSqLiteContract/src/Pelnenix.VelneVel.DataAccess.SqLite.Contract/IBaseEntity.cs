/*
 * Requires entities to expose a settable integer ID, which BaseEntity implements.
 */
namespace Pelnenix.VelneVel.DataAccess.SqLite.Contract
{
   public interface IBaseEntity
    {
        int ID { get; set; }
    }
}
