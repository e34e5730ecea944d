/*
 * Seeds the default rows; DbInitializer implements this from the database.
 */
namespace Pelnenix.VelneVel.DataAccess.Contract
{
    public interface IDbInitializer
    {
        void CreateInitialData();
    }
}
