/*
 * Aggregates per-block summaries (each block's mean, standard deviation and optional range) into
 * whole-series statistics and process indices. Each block mean goes into an inner StatistikEw,
 * which supplies the block count, the mean and spread of the block means, min/max, and tolerance
 * counts. This class keeps its own sums of the block standard deviations, their squares and the
 * ranges, all divided by that same block count. From these it derives pooled within-block spread,
 * between-block spread, an F comparison of the two, a confidence interval, and Cp/Cpk. Tolerance
 * limits have to be set before the first block is added, because StatistikEw ignores them
 * afterwards.
 */
namespace Pelnenix.VelneVel.Tools.Contract.Statistics
{
    using System;

    public class StatistikBlk
    {
        /// <summary>
        /// Running sums over all added blocks: standard deviations, squared standard deviations,
        /// and ranges. Each is divided by the inner block count, so it must change in step with
        /// that count.
        /// </summary>
        private double m_SummeS = 0.0;
        private double m_SummeS2 = 0.0;
        private double m_SummeR = 0.0;
        /// <summary>
        /// Receives one value per block (the block mean), so its count is the number of blocks and
        /// its spread is the spread between block means.
        /// </summary>
        private StatistikEw m_GesamtBlockStat = new StatistikEw();

        public StatistikBlk()
        {
            Init();
        }

        /// <summary>
        /// StatistikEw.Init leaves the tolerance limits and their flag untouched, so limits set
        /// earlier survive a reset here.
        /// </summary>
        public void Init()
        {
            m_GesamtBlockStat.Init();

            m_SummeS = 0.0;
            m_SummeS2 = 0.0;
            m_SummeR = 0.0;
        }

        /// <summary>
        /// Records a range of 0 for the block, which still counts toward the divisor in
        /// GetBlkRange.
        /// </summary>
        public void AddBlkMw(double Mw, double s)
        {
            this.AddBlkMw(Mw, s, 0.0);
        }

        public void AddBlkMw(double Mw, double s, double R)
        {
            m_GesamtBlockStat.AddMw(Mw);
            m_SummeR += R;
            m_SummeS += s;
            m_SummeS2 += (s * s);
        }

        public void DeleteBlkMw(double Mw, double StdAbw)
        {
            DeleteBlkMw(Mw, StdAbw, 0.0);
        }

        /// <summary>
        /// A block is removed by subtracting the same values it was added with. A NaN standard
        /// deviation or range leaves everything unchanged. When the last block is removed, the
        /// inner statistic fully resets, while these sums only return to zero up to rounding.
        /// </summary>
        public void DeleteBlkMw(double Mw, double StdAbw, double Range)
        {
            if (double.IsNaN(StdAbw))
            {
                return;
            }

            if (double.IsNaN(Range))
            {
                return;
            }

            // On an empty statistic nothing is subtracted, so the sums cannot go below their
            // starting state.
            if (m_GesamtBlockStat.GetAnzahl() > 0)
            {
                m_SummeS -= StdAbw;
                m_SummeS2 -= (StdAbw * StdAbw);
                m_SummeR -= Range;
                m_GesamtBlockStat.DeleteMw(Mw);
            }
        }


        /// <summary>
        /// Takes effect only while no block mean has been added, since StatistikEw.SetTolGrenzen
        /// checks for a zero count.
        /// </summary>
        public void SetTolGrenzen(double UntereGrenze, double ObereGrenze)
        {
            m_GesamtBlockStat.SetTolGrenzen(UntereGrenze, ObereGrenze);
        }

        public void GetTolGrenzen(out double UntereGrenze, out double ObereGrenze)
        {
            m_GesamtBlockStat.GetTolGrenzen(out UntereGrenze, out ObereGrenze);
        }

        public double GetBlkMittelwert()
        {
            return m_GesamtBlockStat.GetMittelwert();
        }

        /// <summary>
        /// Sample standard deviation of the block means (n−1 denominator in StatistikEw.Calc), or
        /// NaN when there are no blocks.
        /// </summary>
        public double GetBlkStdAbw()
        {
            if (m_GesamtBlockStat.GetAnzahl() > 0)
            {
                return m_GesamtBlockStat.GetStdAbw();
            }

            return double.NaN;
        }

        /// <summary>
        /// Mean of the block standard deviations. Example: blocks with s = 2 and s = 4 give 6 / 2 =
        /// 3.
        /// </summary>
        public double Get_SPunkt()
        {
            if (m_GesamtBlockStat.GetAnzahl() > 0)
            {
                return m_SummeS / m_GesamtBlockStat.GetAnzahl();
            }

            return double.NaN;
        }

        public double GetBlkRange()
        {
            if (m_GesamtBlockStat.GetAnzahl() > 0)
            {
                return m_SummeR / m_GesamtBlockStat.GetAnzahl();
            }

            return double.NaN;
        }

        public double GetBlkVarianz()
        {
            return m_GesamtBlockStat.GetVarianz();
        }

        /// <summary>
        /// Uses the pooled within-block sigma from GetBlkSigmaDach, relative to the mean of the
        /// block means, in percent.
        /// </summary>
        public double GetBlkVarkoeff()
        {
            return Math.Abs(GetBlkSigmaDach() / m_GesamtBlockStat.GetMittelwert() * 100.0);
        }

        /// <summary>
        /// BlkGr is the number of values per block, so anzahl is the total count of single values.
        /// Example: 4 blocks of 5 give 20 values and TQuant(19, 0.975). A single value gives
        /// TQuant(0, …) = 0, so the result is 0.
        /// </summary>
        public double GetBlkVertrauensbereich(int BlkGr)
        {
            double ergebnis = double.NaN;

            var anzahl = (int)m_GesamtBlockStat.GetAnzahl();
            anzahl *= BlkGr;

            if (anzahl > 0)
            {
                ergebnis = StatistikEw.TQuant(anzahl - 1, 0.975) * GetBlkSigmaDach() / Math.Sqrt(anzahl);
            }

            return ergebnis;
        }

        public long GetBlkAnzahl()
        {
            return m_GesamtBlockStat.GetAnzahl();
        }

        /// <summary>
        /// Counts of block means below the lower and above the upper tolerance limit. They only
        /// grow if the limits were set before the first block.
        /// </summary>
        public long GetBlkAnzahlKleiner()
        {
            return m_GesamtBlockStat.GetAnzahlKleiner();
        }

        public long GetBlkAnzahlGroesser()
        {
            return m_GesamtBlockStat.GetAnzahlGroesser();
        }

        public double GetBlkMin()
        {
            return m_GesamtBlockStat.GetMin();
        }

        public double GetBlkMax()
        {
            return m_GesamtBlockStat.GetMax();
        }

        /// <summary>
        /// These return false after deleting a block mean equal to the current extreme, because the
        /// stored min/max is then not recomputed. SetBlkMin/SetBlkMax store a value supplied by the
        /// caller and set the flag back to true.
        /// </summary>
        public bool IsBlkMinOk()
        {
            return m_GesamtBlockStat.IsMinOk();
        }

        public bool IsBlkMaxOk()
        {
            return m_GesamtBlockStat.IsMaxOk();
        }

        public void SetBlkMin(double min)
        {
            m_GesamtBlockStat.SetMin(min);
        }

        public void SetBlkMax(double max)
        {
            m_GesamtBlockStat.SetMax(max);
        }

        public bool HasTolGrenzen()
        {
            return m_GesamtBlockStat.GetbTolGrenzen();
        }

        /// <summary>
        /// Quadratic mean of the block standard deviations. Example: s = 2 and 4 give sqrt((4 + 16)
        /// / 2) = sqrt(10) ≈ 3.162. A mean square at or below double.Epsilon yields exactly 0, and
        /// an empty statistic yields NaN.
        /// </summary>
        public double GetBlkSigmaDach()
        {
            double sigmadach = double.NaN;

            if (m_GesamtBlockStat.GetAnzahl() > 0)
            {
                var tmp = m_SummeS2 / m_GesamtBlockStat.GetAnzahl();

                if (tmp > double.Epsilon)
                {
                    sigmadach = Math.Sqrt(tmp);
                }
                else
                {
                    sigmadach = 0.0;
                }
            }

            return sigmadach;
        }

        /// <summary>
        /// Scales the spread of the block means by sqrt(n), putting the between-block spread on the
        /// scale of single values in blocks of size n.
        /// </summary>
        public double GetBlkSII(int n)
        {
            return Math.Sqrt(n) * m_GesamtBlockStat.GetStdAbw();
        }

        /// <summary>
        /// Returns the between-block component only if the variance ratio sII²/sI² exceeds the 99%
        /// F quantile with (nBlk−1, nBlk·(n−1)) degrees of freedom, otherwise NaN. Example: sI = 1,
        /// sII = 2, n = 3 gives a ratio of 4, and if 4 exceeds the quantile the result is sqrt(3 /
        /// 3) = 1.
        /// </summary>
        public double GetBlkSa(int n, int nBlk, double sI, double sII)
        {
            double ergebnis = double.NaN;

            if ((sI != double.NaN) && (Math.Abs(sI) > double.Epsilon))
            {
                if ((n > 0) && (nBlk > 0))
                {
                    long v1 = nBlk - 1;
                    long v2 = nBlk * (n - 1);
                    var tmp1 = (double)(sII * sII / (sI * sI));
                    var ftab = StatistikEw.FQuant(v1, v2, 0.99);

                    if (tmp1 > ftab)
                    {
                        ergebnis = sI * Math.Sqrt((tmp1 - 1.0) / n);
                    }
                }
            }

            return ergebnis;
        }

        /// <summary>
        /// Feeds the pooled sigma, the scaled between-block spread and the current block count into
        /// the general overload.
        /// </summary>
        public double GetBlkSa(int n)
        {
            var sI = GetBlkSigmaDach();
            var sII = GetBlkSII(n);
            var nBlk = (int)m_GesamtBlockStat.GetAnzahl();
            return GetBlkSa(n, nBlk, sI, sII);
        }

        /// <summary>
        /// The observed F ratio that GetBlkSa compares against GetBlkFTab. NaN when sI is zero or n
        /// ≤ 0.
        /// </summary>
        public double GetBlkFBeo(int n)
        {
            double ergebnis = double.NaN;
            var sI = GetBlkSigmaDach();

            if ((sI != double.NaN) && (Math.Abs(sI) > double.Epsilon) && (n > 0))
            {
                var sII = GetBlkSII(n);
                ergebnis = sII * sII / (sI * sI);
            }

            return ergebnis;
        }

        /// <summary>
        /// With n ≤ 1, v2 is not positive, so FQuant returns 0.
        /// </summary>
        public double GetBlkFTab(int n)
        {
            double ergebnis = double.NaN;
            var blkAnzahl = m_GesamtBlockStat.GetAnzahl();

            if (blkAnzahl > 0)
            {
                long v1 = blkAnzahl - 1;
                long v2 = blkAnzahl * (n - 1);
                ergebnis = StatistikEw.FQuant(v1, v2, 0.99);
            }

            return ergebnis;
        }

        /// <summary>
        /// Tolerance width over six sigma. Example: limits 0 and 12 with s = 2 give 12 / 12 = 1.
        /// NaN without limits or with s ≈ 0.
        /// </summary>
        public double GetBlkCp(double s)
        {
            double ergebnis = double.NaN;

            if (HasTolGrenzen() && (s != double.NaN) && (Math.Abs(s) > double.Epsilon))
            {
                GetTolGrenzen(out var ug, out var og);
                ergebnis = (og - ug) / (6.0 * s);
            }

            return ergebnis;
        }

        /// <summary>
        /// Distance from the mean of the block means to the nearer limit, over three sigma.
        /// Example: mean 4, limits 0 and 12, s = 2 gives min(8 / 6, 4 / 6) ≈ 0.667.
        /// </summary>
        public double GetBlkCpk(double s)
        {
            double ergebnis = double.NaN;

            if ((s != double.NaN) && (Math.Abs(s) > double.Epsilon) && this.HasTolGrenzen())
            {
                var mw = m_GesamtBlockStat.GetMittelwert();
                GetTolGrenzen(out var ug, out var og);
                var cpk = (og - mw) / (3.0 * s);
                var cpu = (mw - ug) / (3.0 * s);
                ergebnis = Math.Min(cpk, cpu);
            }

            return ergebnis;
        }
    }
}
