/*
 * Mode enum with explicit values 0, 1 and 2, used by IAlgosAppData.Luftwertuebernahme.
 */
namespace Pelnenix.VelneVel.DataModel.Contract
{
    public enum LuftMode
    {
        Statisch = 0,
        Normal = 1,
        DynamischBegrenzung = 2,
    }
}
