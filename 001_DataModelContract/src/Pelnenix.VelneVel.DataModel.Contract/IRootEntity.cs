/*
 * Minimal entity contract with an int ID, the constraint that IPersistenceService places on its
 * type.
 */
namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IRootEntity
    {
        int ID { get; set; }
    }
}
