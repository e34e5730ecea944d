/*
 * Contract for a mutable set of float, byte, bool, int and LuftMode settings, with CopyFrom to
 * take over all values from another instance.
 */
namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IAlgosAppData
    {
        /// <summary>
        /// The source is typed as the interface, so a copy can come from any IAlgosAppData
        /// implementation.
        /// </summary>
        void CopyFrom(IAlgosAppData src);
        float Offset { get; set; }
        float LeiterplattenDicke { get; set; }
        float Innenlochfaktor { get; set; }
        float KruemmungDurchmesser { get; set; }
        float BetaDichtefaktor { get; set; }
        byte MatIndex { get; set; }

        bool Temperaturkorrektur { get; set; }
        bool KruemmungsKorrektur { get; set; }
        int GruppeFestgezurrt { get; set; }
        LuftMode Luftwertuebernahme { get; set; }
        float DickenkorrekturWert { get; set; }
        bool Dickenkorrektur { get; set; }
    }
}
