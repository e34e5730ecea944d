/*
 * Creates the tables; DbSchemaSynchronizer implements this by reflection over entity types.
 */
namespace Pelnenix.VelneVel.DataAccess.Contract
{
    public interface IDbSchemaSynchronizer
    {
        void Synchronize();
    }
}
