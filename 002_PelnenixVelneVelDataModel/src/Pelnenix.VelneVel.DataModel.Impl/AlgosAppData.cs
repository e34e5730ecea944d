/*
 * Holds one stored set of numeric and flag parameters. CopyFrom overwrites all twelve of its
 * interface properties from another IAlgosAppData, one value at a time.
 */
namespace Pelnenix.VelneVel.DataModel.Impl
{
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
    using Pelnenix.VelneVel.DataModel.Contract;

    [TableAttribute(1550)]
    public class AlgosAppData : BaseEntity, IRootEntity, IAlgosAppData
    {
        #region IAlgosAppData Member
        /// <summary>
        /// The copy goes field by field, so a null src throws NullReferenceException at the first
        /// read and leaves this object unchanged. The inherited ID is never copied, so the target
        /// keeps its own identity.
        /// </summary>
        public void CopyFrom(IAlgosAppData src)
        {
            Offset = src.Offset;
            LeiterplattenDicke = src.LeiterplattenDicke;
            Innenlochfaktor = src.Innenlochfaktor;
            KruemmungDurchmesser = src.KruemmungDurchmesser;
            BetaDichtefaktor = src.BetaDichtefaktor;
            MatIndex = src.MatIndex;
            Temperaturkorrektur = src.Temperaturkorrektur;
            KruemmungsKorrektur = src.KruemmungsKorrektur;
            GruppeFestgezurrt = src.GruppeFestgezurrt;
            Luftwertuebernahme = src.Luftwertuebernahme;
            DickenkorrekturWert = src.DickenkorrekturWert;
            Dickenkorrektur = src.Dickenkorrektur;
        }
        
        public float Offset { get; set; }

        public float LeiterplattenDicke { get; set; }

        public float Innenlochfaktor { get; set; }

        public float KruemmungDurchmesser { get; set; }

        public float BetaDichtefaktor { get; set; }

        public byte MatIndex { get; set; }

        public bool Temperaturkorrektur { get; set; }

        public bool KruemmungsKorrektur { get; set; }

        public int GruppeFestgezurrt { get; set; }

        public LuftMode Luftwertuebernahme { get; set; }

        public float DickenkorrekturWert { get; set; }

        public bool Dickenkorrektur { get; set; }
        #endregion
    }
}
