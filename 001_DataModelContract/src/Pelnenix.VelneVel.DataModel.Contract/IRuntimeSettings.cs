/*
 * Mutable session state: the currently selected product and the tester's name.
 */
namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IRuntimeSettings
    {
        IProduct CurrentProduct { get; set; }
        string TesterName { get; set; }
    }
}
