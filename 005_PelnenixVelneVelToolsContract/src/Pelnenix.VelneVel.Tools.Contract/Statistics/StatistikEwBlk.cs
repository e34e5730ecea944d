/*
 * Tracks measurements on two levels: every value feeds an individual-value statistic and a
 * current-block statistic, and SetBlockabschluss folds the finished block's mean, standard
 * deviation and range into a block-level statistic before resetting the block. Tolerance limits
 * are read back from the block-level statistic, which also computes Cp and Cpk. Init resets all
 * three.
 */
namespace Pelnenix.VelneVel.Tools.Contract.Statistics
{
    public class StatistikEwBlk
    {
        private StatistikEw m_StatEw = new StatistikEw();
        /// <summary>
        /// Holds only the values added since the last block close.
        /// </summary>
        private StatistikEw m_StatBlk = new StatistikEw();
        private StatistikBlk m_StatBlkGes = new StatistikBlk();

        public StatistikEwBlk()
        {
        }

        public void Init()
        {
            m_StatEw.Init();
            m_StatBlk.Init();
            m_StatBlkGes.Init();
        }

        public void AddMw(double Mw)
        {
            m_StatEw.AddMw(Mw);
            m_StatBlk.AddMw(Mw);
        }

        public void AddAusreisser()
        {
            // Outliers are counted only in the individual-value statistic, not in the current
            // block.
            m_StatEw.AddAusreisser();
        }

        public void SetTolGrenzen(double UntereGrenze, double ObereGrenze)
        {
            m_StatEw.SetTolGrenzen(UntereGrenze, ObereGrenze);
            m_StatBlkGes.SetTolGrenzen(UntereGrenze, ObereGrenze);
        }

        public void GetTolGrenzen(out double UntereGrenze, out double ObereGrenze)
        {
            m_StatBlkGes.GetTolGrenzen(out UntereGrenze, out ObereGrenze);
        }

        public void SetBlockabschluss()
        {
            m_StatBlk.Calc();
            // Skipping empty blocks means a block close with no values adds no entry to the
            // block-level statistic.
            if (m_StatBlk.GetAnzahl() > 0)
            {
                m_StatBlkGes.AddBlkMw(m_StatBlk.GetMittelwert(), m_StatBlk.GetStdAbw(), m_StatBlk.GetRange());
            }

            // The reset runs even for an empty block, so the next block always starts from zero.
            m_StatBlk.Init();
        }

        public StatistikEw GetEwStatistik()
        {
            return m_StatEw;
        }

        public StatistikEw GetAktBlkStatistik()
        {
            return m_StatBlk;
        }

        public StatistikBlk GetBlkStatistik()
        {
            return m_StatBlkGes;
        }

        public double GetCp(STREUUNG_CP_CPK sflg)
        {
            // The default spread is the standard deviation of the individual values; S_BLK and
            // S_SIGMADACH swap in a block-level estimate, and any other flag keeps the default.
            var s = m_StatEw.GetStdAbw();

            if (sflg == STREUUNG_CP_CPK.S_BLK)
            {
                s = m_StatBlkGes.GetBlkStdAbw();
            }
            else if (sflg == STREUUNG_CP_CPK.S_SIGMADACH)
            {
                s = m_StatBlkGes.GetBlkSigmaDach();
            }

            return m_StatBlkGes.GetBlkCp(s);
        }

        public double GetCpk(STREUUNG_CP_CPK sflg)
        {
            // Uses the same spread selection as GetCp.
            var s = m_StatEw.GetStdAbw();

            if (sflg == STREUUNG_CP_CPK.S_BLK)
            {
                s = m_StatBlkGes.GetBlkStdAbw();
            }
            else if (sflg == STREUUNG_CP_CPK.S_SIGMADACH)
            {
                s = m_StatBlkGes.GetBlkSigmaDach();
            }

            return m_StatBlkGes.GetBlkCpk(s);
        }
    }
}
