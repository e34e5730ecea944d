/*
 * Collects values in blocks, summarizes each block by mean, spread and count, and runs normality,
 * variance and mean tests to split the blocks into subgroups shown as one color per block.
 * AddValue receives values block by block, closes each finished block into m_FDDWerte, sorted by
 * mean, and inserts every value into the ascending m_Ew_x with its block number. AddFinish closes
 * the last block, then CalcFDD checks block counts, computes ranks and the tie correction, and
 * BuildGroups runs a test chain. Post-hoc tests fill a pairwise cross table that the subgroup
 * selection turns into block end positions for SetzeFarben.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Tools.Contract.Statistics
{
    /// <summary>
    /// An instance holds the state of one data set. Call Clear before reusing it, and keep the
    /// order AddValue, AddFinish, CalcFDD, because every test reads the lists those calls fill.
    /// </summary>
    public class StatistikTests
    {
        public int m_Schicht { get; set; }
        /// <summary>
        /// Write-only entry for the tie correction that the KruskalWallis overloads without a C
        /// argument read from i_C; CalcFDD overwrites it with the value computed from the ranks.
        /// </summary>
        public double m_C { set { i_C = value; } }

        /// <summary>
        /// Tie correction C from GetRangWerte: 1 when no values are tied and smaller the more ties
        /// there are; KruskalWallis divides its H statistic by it.
        /// </summary>
        double i_C;

        /// <summary>
        /// Outcome of CalcFDD: OK after groups were built, LESS_BLOCKS below i_MinBlk blocks,
        /// MANY_BLOCKS above i_MaxBlk, LESS_VAL_IN_BLOCK when some block has fewer than two values.
        /// </summary>
        public enum FDD_CALC
        {
            OK = 0,
            LESS_BLOCKS = 1,
            MANY_BLOCKS = 2,
            LESS_VAL_IN_BLOCK = 3,
        };

        /// <summary>
        /// Per-block summary in parallel lists: index i of m_Blk_xp, m_Blk_s, m_Blk_n, m_Blk_Nr and
        /// m_Blk_Text describes the same block, and Add keeps all five sorted ascending by mean xp.
        /// A list position is therefore a rank by mean, not the block number; m_Blk_Nr holds the
        /// number.
        /// </summary>
        public class FDD_Val
        {
            public List<double> m_Blk_xp;      // xp eines Blocks
            public List<double> m_Blk_s;       // s eines Blocks
            public List<int> m_Blk_n;       // Anzahl der Werte eines Blocks
            public List<int> m_Blk_Nr;      // Blocknummer
            public List<string> m_Blk_Text;   // BlockText
            /// <summary>
            /// One color per block position. BuildGroups fills it with black and the grouping then
            /// overwrites entries; Add and Clear do not touch it, so its length only matches the
            /// other lists after BuildGroups.
            /// </summary>
            public List<Color> m_Colors;
            /// <summary>
            /// Running extremes of the added means. Clear starts them at -99999 and 99999, so the
            /// first mean inside that range replaces both.
            /// </summary>
            public double m_maxBlk;
            public double m_minBlk;

            /// <summary>
            /// The lists must exist before Clear runs, because Clear empties each of them and then
            /// sets the extremes.
            /// </summary>
            public FDD_Val()
            {
                m_Blk_xp = new List<double>();
                m_Blk_s = new List<double>();
                m_Blk_n = new List<int>();
                m_Blk_Nr = new List<int>();
                m_Blk_Text = new List<string>();
                m_Colors = new List<Color>();
                Clear();
            }

            /// <summary>
            /// Inserts one block summary at its sorted position by xp; equal means go behind those
            /// already present. Example: with means [2, 5], adding 3 inserts at index 1, giving [2,
            /// 3, 5]. Adding 5 reaches the last index without finding a larger mean and is
            /// appended, giving [2, 5, 5].
            /// </summary>
            public void Add(double xp, double s, int n, int BlkNr, string BlkText)
            {
                if (xp > m_maxBlk)
                    m_maxBlk = xp;
                if (xp < m_minBlk)
                    m_minBlk = xp;

                // An empty list has no entry to compare with, so the first block is simply
                // appended.
                if (m_Blk_xp.Count == 0)    // falls Feld leer
                {
                    m_Blk_xp.Add(xp);
                    m_Blk_s.Add(s);
                    m_Blk_n.Add(n);
                    m_Blk_Nr.Add(BlkNr);
                    m_Blk_Text.Add(BlkText);
                }
                else
                {
                    // end is taken before any insertion, so the loop bound stays fixed even though
                    // an insertion lengthens the lists.
                    int end = m_Blk_xp.Count;
                    for (int i = 0; i < end; i++)   // in Feld suchen
                    {
                        // The first mean strictly greater than xp marks the insertion point. All
                        // five lists get the same index so they stay parallel.
                        if (xp < m_Blk_xp[i])
                        {
                            // v ist kleiner als v[i] , also muss zwischen v[i-1] und v[i] eingefuegt werden
                            m_Blk_xp.Insert(i, xp);
                            m_Blk_s.Insert(i, s);
                            m_Blk_n.Insert(i, n);
                            m_Blk_Nr.Insert(i, BlkNr);
                            m_Blk_Text.Insert(i, BlkText);
                            // for-Schleife beenden
                            i = end;
                        }
                        else    // v ist noch groesser also hinten anfuegen falls am Ende angekommen
                        {
                            // Reached only when no larger mean was found up to the final index, so
                            // the block goes to the end.
                            if (i == end - 1)
                            {
                                m_Blk_xp.Add(xp);
                                m_Blk_s.Add(s);
                                m_Blk_n.Add(n);
                                m_Blk_Nr.Add(BlkNr);
                                m_Blk_Text.Add(BlkText);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Number of stored blocks, counted from the means list.
            /// </summary>
            public int GetAnzahl()
            {
                return m_Blk_xp.Count;
            }

            /// <summary>
            /// The Get accessors return 0 for an index at or past the end instead of throwing, so a
            /// returned 0 cannot be told apart from block number 0. A negative index still reaches
            /// the List indexer, which throws ArgumentOutOfRangeException.
            /// </summary>
            public int GetBlkNr(int index)
            {
                if (index < m_Blk_Nr.Count)
                    return m_Blk_Nr[index];                
                return 0;
            }

            /// <summary>
            /// Count of single values in the block at sorted position index, or 0 when out of
            /// range.
            /// </summary>
            public int GetAnzMswInBlk(int index)
            {
                if (index < m_Blk_n.Count)
                    return m_Blk_n[index];
                return 0;
            }

            /// <summary>
            /// Standard deviation at sorted position index, or 0 when out of range.
            /// </summary>
            public double GetStdAbw(int index)
            {
                if (index < m_Blk_s.Count)
                    return m_Blk_s[index];
                return 0;
            }

            /// <summary>
            /// Mean at sorted position index, or 0 when out of range.
            /// </summary>
            public double GetMittelwert(int index)
            {
                if (index < m_Blk_xp.Count)
                    return m_Blk_xp[index];
                return 0;
            }

            /// <summary>
            /// Empties every list except m_Colors and resets the extremes to their start values.
            /// </summary>
            public void Clear()
            {
                m_Blk_n.Clear();
                m_Blk_Nr.Clear();
                m_Blk_s.Clear();
                m_Blk_xp.Clear();
                m_Blk_Text.Clear();
                m_maxBlk = -99999;
                m_minBlk = 99999;
            }
        }


        /// <summary>
        /// Block number of the block currently being filled; -1 means no block yet. AddFinish's
        /// dummy call sets it back to -1, and no values are collected again until AddValue sees a
        /// new number.
        /// </summary>
        private int m_AktBlkNr = -1;
        /// <summary>
        /// Text of the most recent AddValue call. It is assigned after the block-change check, so
        /// when a block closes it still holds the text of that block's last value.
        /// </summary>
        private string m_BlkText = "";
        /// <summary>
        /// Running statistics per block and over all values. AddValue feeds it, and GetXpp,
        /// Kolmogoroff, ChiQuadrat, Scheffe and the detailed log read from it.
        /// </summary>
        private StatistikEwBlk m_statEwBlk;
        /// <summary>
        /// All single values in ascending order, kept by SortIntoEw. m_Ew_BlkNr holds the block
        /// number at the same index, and m_Ew_Rang holds the rank that CalcFDD computes.
        /// </summary>
        private List<double> m_Ew_x;
        private List<int> m_Ew_BlkNr;
        private List<double> m_Ew_Rang;

        /// <summary>
        /// Block summaries sorted by mean. It is public so callers can read values and colors after
        /// CalcFDD.
        /// </summary>
        public FDD_Val m_FDDWerte;

        // LogFile-Datei-Handling
        private StreamWriter m_LogFile;
        /// <summary>
        /// Three flags select what gets logged: test statistics, single values with ranks, and
        /// cross tables with grouping steps. WriteToLogFile writes any text as soon as one of them
        /// is set.
        /// </summary>
        private bool m_bLogFile;
        private bool m_bLogFileEw;
        private bool m_bCrossTable;
        /// <summary>
        /// Millisecond timestamp taken at log creation; log lines show elapsed milliseconds
        /// relative to it.
        /// </summary>
        private long m_LogStartTime;

        // Ergebnis vom Test
        private bool m_bSignifikant;
        /// <summary>
        /// Becomes true once SetzeFarben has run, that is, once a post-hoc grouping was applied.
        /// CalcFDD resets it to false first.
        /// </summary>
        public bool Signifikant { get { return m_bSignifikant; } }

        /// <summary>
        /// i_MaxBlk also serves as the value 50 inside the degree-of-freedom mapping of
        /// GetSRTabelle.
        /// </summary>
        private const int i_MaxBlk = 50;   // max Anzahl der Bloecke
        private const int i_MinBlk = 3;    // min Anzahl der Bloecke
        public int m_MaxBlkCnt => i_MaxBlk;
        public int m_MinBlkCnt => i_MinBlk;   // min Anzahl der Bloecke


        /// <summary>
        /// Starts with logging off and empty lists. m_statEwBlk is initialized right away so
        /// AddValue can use it without a prior Clear.
        /// </summary>
        public StatistikTests()
        {
            m_BlkText = "";
            m_bLogFile = false;
            m_bLogFileEw = false;
            m_bCrossTable = false;
            m_LogStartTime = 0;
            m_Schicht = 0;

            m_Ew_Rang = new List<double>();
            m_Ew_x = new List<double>();
            m_Ew_BlkNr = new List<int>();

            m_statEwBlk = new StatistikEwBlk();
            m_statEwBlk.Init();
            m_FDDWerte = new FDD_Val();
        }

        /// <summary>
        /// Returns the mean that the block statistics of m_statEwBlk report; what that mean
        /// averages is defined there.
        /// </summary>
        public double GetXpp()
        {
            return m_statEwBlk.GetBlkStatistik().GetBlkMittelwert();
        }

        /// <summary>
        /// Fuegt einen Messwert und seine Position (BlockNr) hinzu. Tritt etwas schief wird eine Meldung
        /// ausgegeben und false zurueckgegeben.
        /// </summary>
        public bool AddValue(double v, int BlkNr, string BlkText)
        {
            // Stays false if anything in the try block throws; the caller then gets false, and the
            // error is tracked and written to the log.
            bool flag = false;
            try
            {
                // The very first call, and the first call after the dummy block -1, adopt the
                // incoming block number, so no empty block is closed.
                if (m_AktBlkNr == -1)
                    m_AktBlkNr = BlkNr;
                // A changed block number closes the previous block. Its statistics are finalized,
                // stored in m_FDDWerte under the old number and text, and m_statEwBlk is told the
                // block ended. Values of one block must therefore arrive consecutively; a number
                // seen again later starts a second entry that carries the same number.
                if (m_AktBlkNr != BlkNr)        // neuen Block gefunden
                {
                    StatistikEw blk = m_statEwBlk.GetAktBlkStatistik();
                    blk.Calc();
                    // Blocks with no values are skipped, and SetBlockabschluss is only called for
                    // blocks that were stored.
                    if (blk.GetAnzahl() > 0)
                    {
                        m_FDDWerte.Add(blk.GetMittelwert(), blk.GetStdAbw(), (int)blk.GetAnzahl(), m_AktBlkNr, m_BlkText);
                        m_statEwBlk.SetBlockabschluss();
                    }
                    m_AktBlkNr = BlkNr;
                }
                // A negative block number, as used by AddFinish, closes the previous block without
                // adding a value.
                if (m_AktBlkNr >= 0)
                {
                    m_statEwBlk.AddMw(v);
                    // Every value goes both into the running block statistics and into the sorted
                    // list used for ranks and normality tests.
                    SortIntoEw(v, BlkNr);
                }
                flag = true;
            }
            catch (Exception ex)
            {
                // Every exception is reported in the log file with the same memory message,
                // whatever its cause.
                LogManager.TrackError(ex);
                WriteToLogFile("Too less memory !\r\n");
            }

            // Assigned even after an exception, so the next block closure uses the latest text.
            m_BlkText = BlkText;
            return flag;
        }

        /// <summary>
        /// Closes the last block by sending a dummy value with block -1, which AddValue treats as a
        /// block change but does not store. Nothing happens until at least one block is stored. The
        /// comparison uses the last entry of m_Blk_Nr, which is the block with the largest mean
        /// because the lists are sorted by xp.
        /// </summary>
        public void AddFinish()
        {
            if (m_FDDWerte.m_Blk_Nr.Count > 0)
            {
                if ((m_AktBlkNr > -1) && (m_FDDWerte.m_Blk_Nr[m_FDDWerte.m_Blk_Nr.Count - 1] != m_AktBlkNr))
                {
                    AddValue(0, -1, m_BlkText);     // Dummy um letzten Block in KruskalWallis mit einzubinden
                }
            }
        }


        /// <summary>
        /// Fuehrt die Tests zur Berechnung der Homogenitaet bzw Selektion anormaler Werte aus. 
        /// 
        /// UVA() ausgegeben falls Normalverteilung laut AndersonDarling() innerhalb Block gegeben.
        /// Chi2() ausgegeben falls keine Normalverteilung laut AndersonDarling() innerhalb Block vorhanden ist.
        /// 
        /// Die Dargestellten Bloecke koennen auch neben UVA() , GamesHowell() , TukeyKramer() auch von 
        /// KruskalWallis() zurueckgegeben werden falls die Geschaeftslogik so eingestellt ist.
        /// </summary>
        public FDD_CALC CalcFDD(bool bManuell, double xpp , double Bandweite)
        {
            // Reset first so a failed check carries no significance over from a previous run.
            m_bSignifikant = false;

            // Voraussetzung Mindestanzahl Bloecke ist 3 und weniger als i_MaxBlk vorhanden
            if ((m_FDDWerte.m_Blk_xp.Count >= i_MinBlk) && (m_FDDWerte.m_Blk_xp.Count <= i_MaxBlk))
            {
                // Voraussetzung Anzahl Messwert/Block muss mind 2 sein !
                if (GruppenTest(2))
                {
                    // jetzt Rangwerte berechnen und C-Wert
                    GetRangWerte(m_Ew_x, ref m_Ew_Rang, out i_C);

                    // Ranks and C are computed before BuildGroups because the rank-based tests
                    // read m_Ew_Rang and i_C. Example: 5 blocks with at least 2 values each give
                    // OK, 2 blocks give LESS_BLOCKS, and 51 blocks give MANY_BLOCKS.
                    BuildGroups(bManuell, xpp, Bandweite);
                    return FDD_CALC.OK;
                }
                else
                    return FDD_CALC.LESS_VAL_IN_BLOCK;
            }            
            else if (m_FDDWerte.m_Blk_xp.Count < i_MinBlk)
                return FDD_CALC.LESS_BLOCKS;
            
            // es gibt mehr als i_MaxBlk Bloecke
            return FDD_CALC.MANY_BLOCKS;
        }

        /// <summary>
        /// Empties all collected values and block summaries for a new data set. m_AktBlkNr,
        /// m_BlkText, m_FDDWerte.m_Colors and the log settings keep their values.
        /// </summary>
        public void Clear()
        {
            m_Ew_Rang.Clear();
            m_Ew_x.Clear();
            m_Ew_BlkNr.Clear();
            m_statEwBlk.Init();
            m_FDDWerte.Clear();
        }


        /// <summary>
        /// Measures how far min and max lie from xp in units of s and compares both distances with
        /// the threshold sprung for n values. true means neither extreme exceeds it. Fewer than 3
        /// values, or s of zero, return true without testing.
        /// </summary>
        public static bool GrubbsTest(double xp, double s, double min, double max, int n)
        {
            // Annahme : s==2 oder s enthaelt Stdabw und min, max das Kriterium
            // exakt nur fuer 3<n<10 gedacht

            if (n < 3)
                return true;
            // A zero s would make both distances infinite, so the test counts as passed.
            if (Math.Abs(s) < double.Epsilon)
                return true;

            // 1. Berechnung deg Betrages
            double beo1 = (xp - min) / s;
            double beo2 = (max - xp) / s;

            // 2. eigentlicher Test
            double g, sprung;

            // n from 3 to 9 uses fixed thresholds; larger n uses a cubic in log10(n). Example: n =
            // 10 gives g = 1 and sprung = -0.53988 + 4.34632 - 1.65306 + 0.25768 = 2.41106, so an
            // extreme more than about 2.41 s from xp fails.
            switch (n)
            {
                case 3: sprung = 1.153; break;
                case 4: sprung = 1.463; break;
                case 5: sprung = 1.672; break;
                case 6: sprung = 1.822; break;
                case 7: sprung = 1.96; break;
                case 8: sprung = 2.1; break;
                case 9: sprung = 2.3; break;
                default:
                    g = Math.Log10(n);
                    sprung = -0.53988 + 4.34632 * g - 1.65306 * g * g + 0.25768 * g * g * g;
                    break;
            }

            // The test fails if either side exceeds the threshold; a distance equal to sprung
            // still passes.
            if ((beo1 > sprung) || (beo2 > sprung))
                return false;

            return true;
        }


        /// <summary>
        /// Varianzanalyse nach Stoch
        /// </summary>
        public bool UVA(double w)
        {
            // Runs the variance analysis on the stored block summaries and discards the detailed
            // results. true means the block means are not significantly different at level w.
            double xpp, sp, sII, np, FBeo, FTab;
            return UVA(m_FDDWerte.m_Blk_xp, m_FDDWerte.m_Blk_s, m_FDDWerte.m_Blk_n, w, out xpp, out sp, out sII, out np, out FBeo, out FTab);
        }


        /// <summary>
        /// Varianzanalyse nach Stoch
        /// </summary>
        public bool UVA(List<double> Blk_xp, List<double> Blk_s, List<int> Blk_n, 
                        double w, 
                        out double xpp, 
                        out double sp, 
                        out double sII, 
                        out double np, 
                        out double FBeo, 
                        out double FTab)
        {
            // Out values are zeroed first so every early false return leaves defined results.
            xpp = 0;
            sp = 0;
            sII = 0;
            np = 0;
            FBeo = 0;
            FTab = 0;

            double y = 0, v = 0;
            int i;

            // n is the number of blocks, not the number of values.
            int n = Blk_xp.Count;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nUnbalancierte Varianzanalyse\r\n");
                WriteToLogFile(s);
            }


            // At least two blocks are needed for the between-block degrees of freedom n - 1.
            if (n < 2)
            {
                WriteToLogFile("Berechnung nicht moeglich sonst Division durch 0 !\r\n");
                return false;
            }
            // xpp is the plain average of the block means, not weighted by block size.
            for (i = 0; i < n; ++i)
                xpp += Blk_xp[i];
            xpp /= n;

            // np is the average block size, used as if all blocks had that size when the degrees
            // of freedom are formed. Example: sizes 4, 5 and 6 give np = 5 and f2 = round(3 * 4) =
            // 12.
            for (i = 0; i < n; ++i)
                np += Blk_n[i];
            np /= n;

            if (np < 2)
            {
                WriteToLogFile("Berechnung nicht moeglich sonst Division durch 0 !\r\n");
                return false;
            }

            // y accumulates the within-block sum (n_i - 1) s_i^2 and v the between-block sum n_i
            // (xp_i - xpp)^2; each is then divided by its degrees of freedom. Example: means 1, 2,
            // 3 with four values each and s = 1 give xpp = 2, y = 9 / 9 = 1 and v = 4 * 2 / 2 = 4.
            // That yields FBeo = 4 with f1 = 2 and f2 = 9.
            for (i = 0; i < n; ++i)
            {
                y += (Blk_n[i] - 1) * Blk_s[i] * Blk_s[i];
                v += Blk_n[i] * (Blk_xp[i] - xpp) * (Blk_xp[i] - xpp);
            }
            y = y / (n * (np - 1));
            v = v / (n - 1);

            long f1 = n - 1;
            long f2 = (long)Math.Round(n * (np - 1));

            // A zero within-block variance would leave the ratio undefined, so the test gives up.
            if (Math.Abs(y) < double.Epsilon)
            {
                WriteToLogFile("Berechnung nicht moeglich sonst Division durch 0 !\r\n");
                return false;
            }
            double FBeo0 = v / y;
            // Critical value from StatistikEw.FQuant for f1 and f2 at w.
            double FTab0 = StatistikEw.FQuant(f1, f2, w);

            if (m_bLogFile)
            {
                string s = string.Format("Fbeo       : {0:0.00000,10}\r\n", FBeo0);
                WriteToLogFile(s);
                s = string.Format("Ftab       : {0:0.00000,10}\r\n", FTab0);
                WriteToLogFile(s);
                s = string.Format("Ende-Zeit  : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            FBeo = FBeo0;
            FTab = FTab0;

            // sp and sII are the square roots of the within and between mean squares.
            sp = Math.Sqrt(y);
            sII = Math.Sqrt(v);

            // Only an observed F above the table value rejects equality; an equal value passes.
            if (FBeo0 > FTab0)
                return false;
            return true;
        }

        /// <summary>
        /// Kolmogoroff Test auf Normalverteilung.
        /// </summary>
        public bool Kolmogoroff()
        {
            // Compares the empirical distribution of all single values with a normal distribution,
            // using the overall mean and standard deviation. true means the largest gap stays at
            // or below the critical value c.
            int i;
            double fbeo = 0;
            double c, fp, fp1;
            int n = m_Ew_x.Count;
            StatistikEw stat;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nKolmogoroff Test\r\n");
                WriteToLogFile(s);
            }

            // Mean and standard deviation come from the statistics over all values in m_statEwBlk.
            stat = m_statEwBlk.GetEwStatistik();

            // Fewer than five values or a zero spread count as a failed test, unlike ChiQuadrat,
            // which passes when there are too few classes.
            if ((n < 5) || (Math.Abs(stat.GetStdAbw()) < double.Epsilon))
            {
                WriteToLogFile("Zu wenig Werte oder s ist 0 !\r\n");
                return false;
            }

            // Critical value: fixed for 5 and 6 values, otherwise an approximation in n. Example:
            // n = 25 gives 0.955595 / 5 - 0.433155945 / 25 = 0.1737928.
            switch (n)
            {
                case 5: c = 0.337; break;
                case 6: c = 0.319; break;
                default:
                    c = 0.955595 / Math.Sqrt(n) - 0.433155945 / n;
                    break;
            }

            // Relies on m_Ew_x being ascending, so position i holds the i-th smallest value. For
            // each value, the larger of the gaps to the empirical steps i/n and (i+1)/n is taken.
            for (i = 0; i < n; i++)
            {
                fp = StatistikEw.NormVertFunk((m_Ew_x[i] - stat.GetMittelwert()) / stat.GetStdAbw());
                fp1 = Math.Max(Math.Abs((double)i / n - fp), Math.Abs((double)(i + 1) / n - fp));
                fbeo = Math.Max(fbeo, fp1);
            }

            if (m_bLogFile)
            {
                string s = string.Format("Fbeo       : {0:00000.00000}\r\n", fbeo);
                WriteToLogFile(s);
                s = string.Format("Ftab       : {0:00000.00000}\r\n", c);
                WriteToLogFile(s);
                s = string.Format("Ende-Zeit  : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            if (fbeo > c)
                return false;
            return true;
        }




        /// <summary>
        /// Gruppenbildung jeder Block (xp) mit jedem Block mit S_Band als Kriterium.
        /// </summary>
        public bool GruppenBildung_SBand(double sBand, ref List<int> Blocks)
        {
            // Marks two blocks as different when their means lie more than sBand apart, then
            // derives groups from that table; no statistical test is involved. Example: means 1, 2
            // and 5 with sBand = 2 mark only the pairs involving 5, since |1-2| = 1 while |1-5| =
            // 4 and |2-5| = 3.
            bool bReturn = false;
            int AnzBlocks = m_FDDWerte.m_Blk_xp.Count;
            // Cross table in row-major order: entry i * AnzBlocks + j is 1 when the blocks at
            // positions i and j differ and 0 otherwise. The absolute difference makes it
            // symmetric, with zeros on the diagonal.
            char[] KreuzTabelle = new char[AnzBlocks * AnzBlocks];

            if (KreuzTabelle != null)
            {
                int i, j;

                for (i = 0; i < AnzBlocks; i++)
                {
                    for (j = 0; j < AnzBlocks; j++)
                    {
                        if (Math.Abs(m_FDDWerte.m_Blk_xp[i] - m_FDDWerte.m_Blk_xp[j]) > sBand)
                            KreuzTabelle[i * AnzBlocks + j] = (char)1;
                        else
                            KreuzTabelle[i * AnzBlocks + j] = (char)0;
                    }
                }

                if (m_bCrossTable)
                {
                    string s = "";
                    WriteToLogFile("\r\n\r\nGruppenbildung S-Band\r\n");
                    WriteToLogFile("\r\nUG-Bildung mittels paarweisem Vergleich der Überlappung der inneren Streuung (2x) : kein statistischer Test!!!\r\n");
                    WriteToLogFile("\r\nKreuztabelle\r\n");
                    for (i = 0; i < AnzBlocks; i++)
                    {
                        for (j = 0; j < AnzBlocks; j++)
                        {
                            // Adding '0' turns the 0 and 1 entries into printable digits.
                            s += ((char)(KreuzTabelle[i * AnzBlocks + j] + '0')).ToString();
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);
                }

				// Blocks receives the end positions of the selected subgroups. This method returns
				// true once the table is built, whatever the grouping outcome.
				KreuzTabelleAuswerten(KreuzTabelle, AnzBlocks, ref Blocks);
				bReturn = true;
			}
            return bReturn;
        }


        /// <summary>
        /// Chi-Quadrat Test auf Normalverteilung bzw Gruppenbildung
        /// </summary>
        public bool ChiQuadrat(List<int> Klassen, List<double> KlassenGrenzen, double w)
        {
            // Chi-square fit of all single values to a normal distribution. o counts observed
            // values up to the current class, ic the observed values of the class being merged,
            // sost the expected count up to the current boundary, and ut the expected count up to
            // the last closed boundary.
            double ic = 0, ec = 0, sost = 0, ut = 0, o = 0, wert;
            double up, fbeo = 0;
            int i, n, af = 0;
            // Klassen holds the observed count per class. KlassenGrenzen is read at i + 1, so it
            // needs one more entry than Klassen. Fewer than four classes, or no values, return
            // true, which counts as passing.
            int ak = Klassen.Count;
            int u = m_Ew_x.Count;

            if ((ak < 4) || (u < 1))
            {
                WriteToLogFile("Zu wenig Klassen !\r\n");
                return true;
            }

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\nChi-Quadrat Test\r\n");
                WriteToLogFile(s);
            }

            // Mean and standard deviation of all single values standardize the class boundaries.
            StatistikEw stat = m_statEwBlk.GetEwStatistik();

            for (i = 0; i < ak; i++)
            {
                // Ueberpruefung, ob Restklasse vorhanden ist
                // Es wird nun ueberprueft, ob die Klassenbreite~0 ist, wenn dies der Fall ist, so fallen die
                // letzten beiden Klassen zusammen und weitere Klassen koennen in die Berechnung nicht mehr mit
                // einfliessen
                if ((u - o) > 1)
                {
                    // Bestimmung des Quantilwertes bis zur oberen Klassengrenze
                    o += Klassen[i];

                    // theoretische Inhalt der Klasse
                    ic += Klassen[i];

                    // Ueberpruefung, ob Einzelklassen vorhanden sind
                    if ((Klassen[i] > 1) || ((sost - ut) > 1))
                    {
                        // A class is closed when it holds more than one value; otherwise its count
                        // carries over into the next class. up standardizes the upper boundary
                        // with the overall mean and standard deviation.
                        up = (KlassenGrenzen[i + 1] - stat.GetMittelwert()) / stat.GetStdAbw();
                        ++af;


                        // Berechnung des theoretischen Inhalts bis Klasse i
                        sost = u * StatistikEw.NormVertFunk(up);
                        // The expected count of the merged class is the difference of the
                        // cumulative expectations. Example: with u = 100, if NormVertFunk gives
                        // 0.3 at the previous closed boundary and 0.5 at this one, the class
                        // expects 50 - 30 = 20 values.
                        ec = sost - ut;
                        // Berechnung des Chi-Quadrat --<empirischer Wert>
                        if (ec > double.Epsilon)
                            fbeo += (ic - ec) * (ic - ec) / ec;
                        else
                        {
                            WriteToLogFile("Berechnung nicht moeglich (InhaltTheo == 0) !\r\n");
                            return false;
                        }
                        // Reset for the next merged class, and ut moves to this boundary.
                        ic = 0;
                        ut = sost;
                    }
                }
                else
                {
                    // When at most one value remains unassigned, all remaining observed values are
                    // compared with all remaining expected ones in a single rest class, and i = ak
                    // ends the loop.
                    ic = u - o;
                    ec = u - ut;
                    if (ec > double.Epsilon)
                    {
                        ++af;
                        fbeo += (ic - ec) * (ic - ec) / ec;
                    }
                    i = ak;
                }
            }

            // Ermittlung des Freiheitsgrades
            n = af - 3;
            // The degrees of freedom are the number of formed classes minus 3, so fewer than 4
            // formed classes fail the test. Example: 7 formed classes give n = 4.
            if (n < 1)
            {
                WriteToLogFile("Freiheitsgrad < 1 !\r\n");
                return false;
            }
            if (n > int.MaxValue)
                n = int.MaxValue;

            // Quantile from StatistikEw.ChiQuant for n degrees at w; the fit passes when the
            // statistic does not exceed it.
            wert = StatistikEw.ChiQuant(n, w);

            if (m_bLogFile)
            {
                string s = string.Format("Fbeo       : {0:00000.00000}\r\n", fbeo);
                WriteToLogFile(s);
                s = string.Format("Ftab       : {0:00000.00000}\r\n", wert);
                WriteToLogFile(s);
                s = string.Format("Ende-Zeit  : {0:D}\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }
            if (fbeo > wert)
                return false;
            return true;
        }


        /// <summary>
        /// KruskalWallis Test auf Signifikanz der Bloecke.
        /// </summary>
        public bool KruskalWallis(double w)
        {
            // Uses the block numbers, per-value block numbers, ranks and C left by CalcFDD, so the
            // result only has meaning after CalcFDD has run.
            double hTab, hBeo;
            return KruskalWallis(m_FDDWerte.m_Blk_Nr, m_Ew_BlkNr, m_Ew_Rang, i_C, w, out hTab, out hBeo);
        }

        /// <summary>
        /// KruskalWallis Test auf Signifikanz der Bloecke.
        /// HTabelle wird geliefert
        /// </summary>
        public bool KruskalWallis(double w, out double HTab, out double HBeo)
        {
            // Same test, but it also hands out the table value and the corrected observed H.
            return KruskalWallis(m_FDDWerte.m_Blk_Nr, m_Ew_BlkNr, m_Ew_Rang, i_C, w, out HTab, out HBeo);
        }

        /// <summary>
        /// KruskalWallis Test auf Signifikanz der Bloecke.
        /// Bereits verwendete Parameter werden nun uebergeben, da sie wg. Chi-Quadrat und Levene jetzt ver-
        /// árbeitet werden.
        /// HTabelle wird geliefert.
        /// </summary>
        public bool KruskalWallis(List<int> Mw_BlkNr, List<int> Ew_BlkNr, List<double> Ew_Rang, double C, double w, out double HTab, out double HBeo)
        {
            // Copies the lists into arrays for the array overload, so the callers' lists are not
            // modified.
            int[] temp_Mw_BlkNr = new int[Mw_BlkNr.Count];
            int[] temp_Ew_BlkNr = new int[Ew_BlkNr.Count];
            double[] temp_Ew_Rang = new double[Ew_Rang.Count];

            Mw_BlkNr.CopyTo(temp_Mw_BlkNr);
            Ew_BlkNr.CopyTo(temp_Ew_BlkNr);
            Ew_Rang.CopyTo(temp_Ew_Rang);

            return KruskalWallis(temp_Mw_BlkNr, temp_Ew_BlkNr, temp_Ew_Rang, C, w, out HTab, out HBeo);
        }


        /// <summary>
        /// Computes H = 12 / (N (N + 1)) * sum(S_i^2 / n_i) - 3 (N + 1) over the rank sums S_i per
        /// block number, divides it by C and compares it with a chi-square quantile for k - 1
        /// degrees. true means the groups are not different. Example: ranks 1, 2, 3 in one block
        /// and 4, 5, 6 in another give 12 / 42 * (36/3 + 225/3) - 21 ≈ 3.857 with C = 1.
        /// </summary>
        public bool KruskalWallis(int[] Mw_BlkNr, int[] Ew_BlkNr, double[] Ew_Rang, double C, double w, out double HTab, out double HBeo)
        {
            HTab = 0;
            HBeo = 0;
            double Si;
            double sHBeo = 0;
            int i, j, k;
            int mwAnzahl = Mw_BlkNr.Length;
            int ewAnzahl = Ew_BlkNr.Length;
            double wert, wert_tab, wert_beo;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D4} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nKruskal-Wallis Test\r\n");
                WriteToLogFile(s);
            }

            // Without values there are no rank sums, so the test fails.
            if (ewAnzahl < 1)
            {
                WriteToLogFile("Keine Messwerte !\r\n");
                return false;
            }

            // Each entry of Mw_BlkNr gathers the ranks of all values carrying that block number.
            // The block size n_i is counted here rather than taken from the block summaries.
            for (i = 0; i < mwAnzahl; i++)
            {
                k = Mw_BlkNr[i];
                j = 0;
                Si = 0;
                for (int l = 0; l < ewAnzahl; l++)
                {
                    if (Ew_BlkNr[l] == k)
                    {
                        Si += Ew_Rang[l];
                        j++;
                    }
                }
                // A block number with no matching values would divide by zero.
                if (j < 1)
                {
                    WriteToLogFile("Keine Messwerte in einem Block !\r\n");
                    return false;
                }
                sHBeo += Si * Si / j;
            }

            // N is the count of all single values and k the number of block entries.
            wert = ((double)12 / (double)(ewAnzahl * (ewAnzahl + 1))) * sHBeo;
            wert -= 3 * (ewAnzahl + 1);

            wert_tab = StatistikEw.ChiQuant(mwAnzahl - 1, w);
            // Dividing by C, which is at most 1, raises H when ties are present.
            wert_beo = wert / C;

            if (m_bLogFile)
            {
                string s = string.Format("HTestWert             : {0:00000.00000}\r\n", wert);
                WriteToLogFile(s);
                s = string.Format("HTestWert korrigiert  : {0:00000.00000}\r\n", wert_beo);
                WriteToLogFile(s);
                s = string.Format("Korrekturwert         : {0:00000.00000}\r\n", C);
                WriteToLogFile(s);
                s = string.Format("Fbeo       : {0:00000.00000}\r\n", wert_beo);
                WriteToLogFile(s);
                s = string.Format("Ftab       : {0:00000.00000}\r\n", wert_tab);
                WriteToLogFile(s);
                s = string.Format("Ende-Zeit  : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            HTab = wert_tab;
            HBeo = wert_beo;

            // As in UVA, only a statistic above the table value means the groups differ and
            // returns false.
            if (wert_beo > wert_tab)
            {
                WriteToLogFile("Gruppen sind unterschiedlich");
                return false;
            }

            WriteToLogFile("Gruppen nicht unterschiedlich");
            return true;
        }

        /// <summary>
        /// Rank-based pairwise comparison: the mean rank of each block is compared pair by pair
        /// with a threshold from the studentized range table, and the resulting cross table is
        /// turned into subgroups. Returns false only for missing blocks, empty blocks or size
        /// mismatches; otherwise true, whatever the groups are.
        /// </summary>
        public bool TukeyKramer(ref List<int> Blocks)
        {
            List<double> RWert_Block = new List<double>();
            int i, j, k, m;
            int AnzBlocks = m_FDDWerte.m_Blk_xp.Count;
            int EwAnzahl = m_Ew_BlkNr.Count;
            double RW;
            char[] KreuzTabelle;
            bool bReturn = false;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nTukey-Kramer Test\r\n");
                WriteToLogFile(s);
            }

            if (AnzBlocks < 1)
            {
                WriteToLogFile("Zu wenig Bloecke !\r\n");
                return false;
            }

            // Blocks are matched to their values by block number, so each mean rank is the rank
            // sum over values with that number divided by the stored block size.
            for (i = 0; i < AnzBlocks; i++)
            {
                m = m_FDDWerte.m_Blk_Nr[i];

                if (m_FDDWerte.m_Blk_n[i] < 1)
                {
                    WriteToLogFile("Keine Messwerte im Block !\r\n");
                    return false;
                }

                RW = 0;
                for (k = 0; k < EwAnzahl; k++)
                {
                    if (m_Ew_BlkNr[k] == m)
                        RW += m_Ew_Rang[k];
                }
                // The rank sum is cast to float before the division, so mean ranks carry single
                // precision.
                RWert_Block.Add((float)RW / m_FDDWerte.m_Blk_n[i]);
            }

            if ((RWert_Block.Count != AnzBlocks) || (m_FDDWerte.m_Blk_n.Count != AnzBlocks))
            {
                WriteToLogFile("Arraygroessen unterschiedlich !\r\n");
                return false;
            }

            KreuzTabelle = new char[AnzBlocks * AnzBlocks];

            if (KreuzTabelle != null)
            {
                // GetSRTabelle(1000, AnzBlocks) takes the last table row, the one for the largest
                // degrees of freedom; more than 20 blocks are clamped to 20.
                double SRTab_Wert = GetSRTabelle(1000, AnzBlocks);
                double SRBeo_Wert;
                // Dividing by sqrt(2) turns the range value into the factor for a difference of
                // two means.
                double TukeyKramer_Faktor = SRTab_Wert / Math.Sqrt(2);


                // am is N (N + 1) / 12 for N single values; the 12.0 makes the division floating
                // point. Example: N = 30 gives 77.5, so two blocks of 10 values get the threshold
                // factor * sqrt(77.5 * 0.2) ≈ factor * 3.94.
                double am = m_Ew_x.Count * (m_Ew_x.Count + 1) / 12.0;

                for (i = 0; i < AnzBlocks; i++)
                {
                    for (j = 0; j < AnzBlocks; j++)
                    {
                        double v = Math.Abs(RWert_Block[i] - RWert_Block[j]);
                        SRBeo_Wert = TukeyKramer_Faktor * Math.Sqrt(am * (1.0 / m_FDDWerte.m_Blk_n[i] + 1.0 / m_FDDWerte.m_Blk_n[j]));
                        // 1 marks a significant pair. The table is symmetric with a zero diagonal.
                        if (v > SRBeo_Wert)
                            KreuzTabelle[i * AnzBlocks + j] = (char)1;
                        else
                            KreuzTabelle[i * AnzBlocks + j] = (char)0;
                    }
                }

                if (m_bCrossTable)
                {
                    string s = string.Format("\r\nSR-Tabellenwert : {0:00000000.00}\r\n", SRTab_Wert);
                    WriteToLogFile(s);

                    WriteToLogFile("\r\nABeo - Kreuztabelle\r\n");
                    s = "";
                    for (i = 0; i < AnzBlocks; i++)
                    {
                        for (j = 0; j < AnzBlocks; j++)
                        {
                            s += string.Format(" {0:00000000.00}", Math.Abs(RWert_Block[i] - RWert_Block[j]));
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);

                    WriteToLogFile("\r\nKreuztabelle\r\n");
                    s = "";
                    for (i = 0; i < AnzBlocks; i++)
                    {
                        for (j = 0; j < AnzBlocks; j++)
                        {
                            s += ((char)(KreuzTabelle[i * AnzBlocks + j] + '0')).ToString();
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);
                }
                KreuzTabelleAuswerten(KreuzTabelle, AnzBlocks, ref Blocks);
                bReturn = true;
            }

            if (m_bLogFile)
            {
                string s;
                if (bReturn)
                    s = "Return-Wert : true\r\n";
                else
                    s = "Return-Wert : false\r\n";

                s += string.Format("Ende-Zeit   : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            return bReturn;
        }

        /// <summary>
        /// Same mean-rank comparison as TukeyKramer, but the threshold factor is the square root of
        /// a chi-square quantile for k - 1 degrees at w instead of a range table value.
        /// </summary>
        public bool Chi2(ref List<int> Blocks, double w)
        {
            List<double> RWert_Block = new List<double>();
            int i, j, k, m;
            int AnzBlocks = m_FDDWerte.m_Blk_xp.Count;
            int EwAnzahl = m_Ew_BlkNr.Count;
            double RW;
            char[] KreuzTabelle;
            bool bReturn = false;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nChi-Quadrat Test\r\n");
                WriteToLogFile(s);
            }

            if (AnzBlocks < 1)
            {
                WriteToLogFile("Zu wenig Bloecke !\r\n");
                return false;
            }

            for (i = 0; i < AnzBlocks; i++)
            {
                m = m_FDDWerte.m_Blk_Nr[i];

                if (m_FDDWerte.m_Blk_n[i] < 1)
                {
                    WriteToLogFile("Keine Messwerte im Block !\r\n");
                    return false;
                }

                RW = 0;
                for (k = 0; k < EwAnzahl; k++)
                {
                    if (m_Ew_BlkNr[k] == m)
                        RW += m_Ew_Rang[k];
                }
                // Unlike in TukeyKramer, the mean rank stays in double precision.
                RWert_Block.Add(RW / m_FDDWerte.m_Blk_n[i]);
            }

            if ((RWert_Block.Count != AnzBlocks) || (m_FDDWerte.m_Blk_n.Count != AnzBlocks))
            {
                WriteToLogFile("Arraygroessen unterschiedlich !\r\n");
                return false;
            }

            KreuzTabelle = new char[AnzBlocks * AnzBlocks];

            if (KreuzTabelle != null)
            {
                double SRTab_Wert = StatistikEw.ChiQuant(AnzBlocks - 1, w);
                // A negative quantile cannot go into the square root, so the test stops.
                if (SRTab_Wert < 0.0)
                {
                    WriteToLogFile("Fehler : Negative Wurzel da ChiQuant() negativen Wert liefert !\r\n");
                    return false;
                }
                double SRBeo_Wert;
                double TukeyKramer_Faktor = Math.Sqrt(SRTab_Wert);
                double am = m_Ew_x.Count * (m_Ew_x.Count + 1) / 12.0;

                for (i = 0; i < AnzBlocks; i++)
                {
                    for (j = 0; j < AnzBlocks; j++)
                    {
                        double v = Math.Abs(RWert_Block[i] - RWert_Block[j]);
                        SRBeo_Wert = TukeyKramer_Faktor * Math.Sqrt(am * (1.0 / m_FDDWerte.m_Blk_n[i] + 1.0 / m_FDDWerte.m_Blk_n[j]));
                        if (v > SRBeo_Wert)
                            KreuzTabelle[i * AnzBlocks + j] = (char)1;
                        else
                            KreuzTabelle[i * AnzBlocks + j] = (char)0;
                    }
                }

                if (m_bCrossTable)
                {
                    string s = string.Format("\r\nSR-Tabellenwert : {0:00000000.00}\r\n", SRTab_Wert);
                    WriteToLogFile(s);

                    WriteToLogFile("\r\nABeo - Kreuztabelle\r\n");
                    s = "";
                    for (i = 0; i < AnzBlocks; i++)
                    {
                        for (j = 0; j < AnzBlocks; j++)
                        {
                            s += string.Format("{0: 00000000.00}", Math.Abs(RWert_Block[i] - RWert_Block[j]));
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);

                    WriteToLogFile("\r\nKreuztabelle\r\n");
                    s = "";
                    for (i = 0; i < AnzBlocks; i++)
                    {
                        for (j = 0; j < AnzBlocks; j++)
                        {
                            s += ((char)(KreuzTabelle[i * AnzBlocks + j] + '0')).ToString();
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);
                }
                KreuzTabelleAuswerten(KreuzTabelle, AnzBlocks, ref Blocks);
                bReturn = true;
            }

            if (m_bLogFile)
            {
                string s;
                if (bReturn)
                    s = "Return-Wert : true\r\n";
                else
                    s = "Return-Wert : false\r\n";

                s += string.Format("Ende-Zeit   : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            return bReturn;
        }

        /// <summary>
        /// Tests whether the block variances are equal. lhs is the corrected Bartlett statistic and
        /// rhs a chi-square quantile for k - 1 degrees. It returns true when lhs exceeds rhs, the
        /// opposite sense from UVA and KruskalWallis, and BuildGroups branches on the result in
        /// that sense.
        /// </summary>
        public bool Bartlett(double w)
        {
            double fg = 0, c = 0, s2 = 0, Mw1, bW, lhs;
            int i;
            int AnzBlocks = m_FDDWerte.m_Blk_xp.Count;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nBartlett Test\r\n");
                WriteToLogFile(s);
            }

            if (AnzBlocks < 1)
            {
                WriteToLogFile("Zu wenig Bloecke !\r\n");
                return false;
            }

            // Each block needs at least five values; the message shows block number + 1 as a
            // 1-based number. fg sums the degrees n_i - 1.
            for (i = 0; i < AnzBlocks; i++)
            {
                if (m_FDDWerte.m_Blk_n[i] < 5)
                {
                    string s = string.Format("Zu wenig Messwerte ({0:D}) in Block {1:D} !\r\n",
                                      m_FDDWerte.m_Blk_n[i], m_FDDWerte.m_Blk_Nr[i] + 1);
                    WriteToLogFile(s);
                    WriteToLogFile("Mindestens 5 Messwerte pro Block notwendig\r\n");
                    WriteToLogFile("Bartlett Test wird abgebrochen\r\n");
                    return false;
                }
                fg += m_FDDWerte.m_Blk_n[i] - 1;
            }

            if (Math.Abs(fg) < double.Epsilon)
            {
                WriteToLogFile("fg == 0 -> Division durch 0 !\r\n");
                return false;
            }

            for (i = 0; i < AnzBlocks; i++)
            {
                // c sums 1 / (n_i - 1). Every n_i is at least 5 here, so no term divides by zero.
                c += 1.0 / (m_FDDWerte.m_Blk_n[i] - 1);
            }
            // Bartlett correction 1 + (c - 1 / fg) / (3 (k - 1)). Example: three blocks of 5
            // values give fg = 12, c = 0.75 and Mw1 = 1 + (0.75 - 0.0833) / 6 ≈ 1.111.
            Mw1 = 1.0 + 1.0 / (3 * (AnzBlocks - 1)) * (c - 1.0 / fg);

            if (Math.Abs(Mw1) < double.Epsilon)
            {
                WriteToLogFile("c == 0 -> Division durch 0 !\r\n");
                return false;
            }

            for (i = 0; i < AnzBlocks; i++)
            {
                // Blocks with zero spread are left out of the pooled variance, while their n_i - 1
                // stays in fg.
                if (Math.Abs(m_FDDWerte.m_Blk_s[i]) > double.Epsilon)
                    s2 += (m_FDDWerte.m_Blk_n[i] - 1) * m_FDDWerte.m_Blk_s[i] * m_FDDWerte.m_Blk_s[i];
            }

            s2 /= fg;

            if (Math.Abs(s2) < double.Epsilon)
            {
                WriteToLogFile("s2 == 0 -> Log(0) nicht definiert !\r\n");
                return false;
            }

            bW = 0;
            for (i = 0; i < AnzBlocks; i++)
            {
                // The same blocks are skipped here, which keeps Log10 away from zero.
                if (Math.Abs(m_FDDWerte.m_Blk_s[i]) > double.Epsilon)
                    bW += (m_FDDWerte.m_Blk_n[i] - 1) * Math.Log10(m_FDDWerte.m_Blk_s[i] * m_FDDWerte.m_Blk_s[i]);
            }

            // 2.3026 converts the base-10 logarithms to natural logarithms.
            lhs = 2.3026 / Mw1 * (fg * Math.Log10(s2) - bW);
            double rhs = StatistikEw.ChiQuant(AnzBlocks - 1, w);

            if (m_bLogFile)
            {
                string s = string.Format("Fbeo       : {0:00000.00000}\r\n", lhs);
                WriteToLogFile(s);
                s = string.Format("Ftab       : {0:00000.00000}\r\n", rhs);
                WriteToLogFile(s);
                s = string.Format("Ende-Zeit  : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            // true means the variances differ at level w.
            if (lhs > rhs)
                return true;

            return false;
        }

        /// <summary>
        /// Levene Test mit Mittelwert (bei true) oder Median (bei false) des Blocks. Beim Median wird KruskalWallis() aufgerufen,
        /// der C_Wert kommt dabei von GetRangWerte().
        /// </summary>
        public bool Levene(bool bNV, double w)
        {
            // With bNV true, the absolute deviations from each block mean are summarized per block
            // and passed to the UVA overload. With bNV false, the absolute deviations from each
            // block median are ranked over all values and passed to KruskalWallis. Either result
            // is returned unchanged.
            int i, j, k;
            int n1 = m_FDDWerte.m_Blk_Nr.Count;
            int test = m_Ew_BlkNr.Count;
            StatistikEw blkStat;
            double abDev, MwBlk;
            List<double> MwBlk_x, MwBlk_s;
            List<int> MwBlk_n;
            List<double> MedianWert, werte;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nLevene Test\r\n");
                WriteToLogFile(s);
            }

            if (test < 1)
            {
                WriteToLogFile("Keine Messwerte !\r\n");
                return false;
            }

            blkStat = new StatistikEw();
            MwBlk_x = new List<double>();
            MwBlk_s = new List<double>();
            MwBlk_n = new List<int>();
            MedianWert = new List<double>();

            // alle Medianwerte eines Blocks bestimmen
            for (i = 0; i < n1; i++)
            {
                // MedianWert is indexed by block number, not by position. It starts with one slot
                // per block and grows when a block number is larger.
                MedianWert.Add(0);
            }

            for (i = 0; i < n1; i++)
            {
                j = m_FDDWerte.m_Blk_Nr[i];
                blkStat.Init();
                MwBlk = m_FDDWerte.m_Blk_xp[i];
                werte = new List<double>();
                for (k = 0; k < test; k++)
                {
                    // Values are gathered by block number j from the ascending m_Ew_x, so each
                    // block's list werte is already sorted for the median.
                    if (m_Ew_BlkNr[k] == j)     // holt im Block i alle Werte mit Blocknummer j
                    {
                        if (bNV)
                        {
                            abDev = Math.Abs(m_Ew_x[k] - MwBlk);
                            blkStat.AddMw(abDev);
                        }
                        else
                            werte.Add(m_Ew_x[k]);
                    }
                }

                if (bNV)
                {
                    if (blkStat.GetAnzahl() < 1)
                    {
                        WriteToLogFile("Keine Messwerte in einem Block !\r\n");
                        return false;
                    }

                    // The summaries of the deviations take the place of the original block
                    // summaries in the variance analysis.
                    MwBlk_x.Add(blkStat.GetMittelwert());
                    MwBlk_s.Add(blkStat.GetStdAbw());
                    MwBlk_n.Add((int)blkStat.GetAnzahl());
                }
                else
                {
                    if (werte.Count > 0)
                    {
                        double v;
                        int s = werte.Count;

                        // Median of the sorted block values: the middle one for an odd count,
                        // otherwise the average of the two middle ones, passed through float.
                        // Example: 1, 3, 4, 8 give 3.5, and 1, 3, 4 give 3.
                        if (s % 2 == 0)
                        {
                            v = (float)(0.5 * (werte[s / 2 - 1] + werte[s / 2]));
                        }
                        else
                        {
                            v = werte[s / 2];
                        }

                        // Extends MedianWert so that index j exists before it is written.
                        if (j >= MedianWert.Count)
                        {
                            for (k = MedianWert.Count; k <= j; k++)
                            {
                                MedianWert.Add(0);
                            }
                        }
                        MedianWert[j] = v;
                    }
                    else
                    {
                        WriteToLogFile("Keine Messwerte in einem Block !\r\n");
                        return false;
                    }
                }
            }

            bool bReturn = false;
            if (bNV)
            {
                double fbeo, fNorm, Fqvtri, Fqvkle, fbeovt, fbeovk;
                bReturn = UVA(MwBlk_x, MwBlk_s, MwBlk_n, w, out fbeo, out fNorm, out Fqvtri, out Fqvkle, out fbeovt, out fbeovk);
            }
            else
            {
                double[] EwWerte = new double[m_Ew_x.Count];
                double[] Rang = new double[m_Ew_x.Count];
                int[] EwBlkNr = new int[m_Ew_x.Count];

                // Each value's absolute deviation from its block median, paired with its block
                // number.
                for (i = 0; i < m_Ew_x.Count; i++)
                {
                    j = m_Ew_BlkNr[i];
                    EwWerte[i] = Math.Abs(m_Ew_x[i] - MedianWert[j]);
                    EwBlkNr[i] = j;
                }

                // Array.Sort with a keys array and an items array reorders the block numbers
                // together with the deviations, so each rank stays attached to the right block.
                Array.Sort(EwWerte, EwBlkNr);

                double C_Wert;
                // Averaged ranks and the matching tie correction for the deviations. The stored
                // ranks of the original values are not touched.
                GetRangWerte(EwWerte, ref Rang, out C_Wert);

                if (m_bLogFileEw)
                {
                    WriteToLogFile("Werte fuer KruskalWallis Test\r\n");
                    WriteToLogFile("BlockNr    Median\r\n");
                    for (i = 0; i < n1; i++)
                    {
                        j = m_FDDWerte.m_Blk_Nr[i];
                        string s = string.Format("{0:D3}    {1:000000.0000}\r\n", j, MedianWert[j]);
                        WriteToLogFile(s);
                    }
                    WriteToLogFile("\r\nIndex  Einzelwert   BlockNummer   Rang\r\n");
                    for (j = 0; j < test; j++)
                    {
                        string s = string.Format("{0:D4}  {1:000000.0000}  {2:D10}  {3:00000000.00}\r\n",
                                          j + 1, EwWerte[j], EwBlkNr[j], Rang[j]);
                        WriteToLogFile(s);
                    }
                }

                double HTab, HBeo;
                int[] temp_BlkNr = new int[m_FDDWerte.m_Blk_Nr.Count];
                m_FDDWerte.m_Blk_Nr.CopyTo(temp_BlkNr);
                // The block numbers come from m_FDDWerte and match the numbers stored in EwBlkNr.
                bReturn = KruskalWallis(temp_BlkNr, EwBlkNr, Rang, C_Wert, w, out HTab, out HBeo);
            }
            return bReturn;
        }

        /// <summary>
        /// true when every stored block has at least n values; with no blocks it is also true.
        /// </summary>
        public bool GruppenTest(int n)
        {
            for (int i = 0; i < m_FDDWerte.m_Blk_n.Count; i++)
            {
                if (m_FDDWerte.m_Blk_n[i] < n)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Forwards to SucheGleicheGruppen.
        /// </summary>
        private bool KreuzTabelleAuswerten(char[] KreuzTabelle, int AnzBlocks, ref List<int> Blocks)
        {
            return SucheGleicheGruppen(KreuzTabelle, AnzBlocks, ref Blocks);
        }

        /// <summary>
        /// Clears Blocks first, then returns false without grouping if the table size does not
        /// match the stored block count.
        /// </summary>
        private bool SucheGleicheGruppen(char[] KreuzTabelle, int AnzBlocks, ref List<int> Blocks)
        {
            Blocks.Clear();

            if (m_FDDWerte.m_Blk_xp.Count != AnzBlocks)
                return false;

            Untergruppenbildung(KreuzTabelle, AnzBlocks, AnzBlocks, ref Blocks);

            return true;
        }

        /// <summary>
        /// Builds candidate subgroups of adjacent block positions from the cross table. For each
        /// start i, index advances while row index has no 1 in columns i to index - 1, so each run
        /// is the longest stretch from i whose members do not differ from each other. index carries
        /// over between starts, so run ends never decrease.
        /// </summary>
        private void Untergruppenbildung(char[] KreuzTabelle, int nCol, int nRow, ref List<int> Blocks)
        {
            Blocks.Clear();

            if (nCol != nRow)
                return;

            int index, index_neu, N;
            int n_Bloecke = nCol;

            //********************************************************************************
            //   Untergruppenbildung und Vektor UG_Feld[z,Spalte1 oder Spalte2]
            //********************************************************************************

            // Annahme, dass keine Untergruppen gebildet werden können:
            // Ergibt UG_Feld wenigstens n_Bloecke-Zeilen. Die Größe von UG_Feld wird dabei immer korrigiert,
            // derart dass lediglich die benötigte Anzahl Zeilen deklariert wird.

            int[,] UG_Feld = new int[n_Bloecke, 2];
            // Example: four blocks where block 0 differs from blocks 2 and 3 and block 1 from
            // block 3 give the runs [0,1], [1,2], [2,3] and [3,3].
            index = 0;
            for (int i = 0; i < n_Bloecke; i++)
            {
                bool bFlag = true;
                bool bFlag1 = true;
                while (bFlag && index < n_Bloecke)
                {
                    for (int j = i; j < index; j++)
                    {
                        if (KreuzTabelle[index * nRow + j] == 1)
                        {
                            bFlag = false;
                            bFlag1 = false;
                        }
                    }
                    if (bFlag && bFlag1)
                        index++;
                }
                // The run starting at i ends at index - 1. The last start always reaches n_Bloecke
                // - 1, which lets the scan below stop.
                UG_Feld[i, 0] = i;
                UG_Feld[i, 1] = index - 1;
            }

            //********************************************************************************
            //   Vektor UG_Feld reduziert
            //********************************************************************************

            if (m_bCrossTable)
            {
                WriteToLogFile("\r\nUG_Feld\r\n");
                WriteToLogFile("Startindex       Endindex\r\n");
                for (int i = 0; i < n_Bloecke; i++)
                {
                    string s = string.Format("{0:D8}         {1:D8}\r\n", UG_Feld[i, 0], UG_Feld[i, 1]);
                    WriteToLogFile(s);
                }
            }

            // Ist die letzte Stelle von Spalte 1 > N-1 so liegen N-Zeilen von UG_Feld(z,2) vor und die N-te Zeile
            // ist gleich N-1.

            index = 0;
            // Counts rows up to the first run that reaches the last block; later rows lie inside
            // it and are dropped. In the example, row 2 with [2,3] ends the scan, so index becomes
            // 3.
            for (N = 0; UG_Feld[N, 1] < n_Bloecke - 1; N++)
            {
                index++;
            }

            if (index < n_Bloecke)
                index++;

            int counter;

            // Index ergibt die Anzahl der Zeilen von UG_Feld

            // Bestimmung der Anzahl der relevanten Untergruppen
            counter = 1;
            // A row is kept when its start does not follow the previous start or its end differs
            // from the previous end. A row that starts one later and ends at the same block lies
            // inside its predecessor. In the example all three rows are kept, so counter is 3.
            for (int i = 1; i < index; i++)
            {
                if ((UG_Feld[i - 1, 0] + 1 != UG_Feld[i, 0]) || (UG_Feld[i - 1, 1] != UG_Feld[i, 1]))
                    counter++;
            }

            // ergibt UG_Feld_reduziert in counter Zeilen
            int[,] UG_Feld_reduziert = new int[counter, 2];
            // The first row is always kept.
            UG_Feld_reduziert[0, 0] = UG_Feld[0, 0];
            UG_Feld_reduziert[0, 1] = UG_Feld[0, 1];

            // Erzeugung von UG_Feld_reduziert
            N = 1;
            for (int i = 1; i < index; i++)
            {
                if (N < counter)
                {
                    if ((UG_Feld[i - 1, 0] + 1 != UG_Feld[i, 0]) || (UG_Feld[i - 1, 1] != UG_Feld[i, 1]))
                    {
                        UG_Feld_reduziert[N, 0] = UG_Feld[i, 0];
                        UG_Feld_reduziert[N, 1] = UG_Feld[i, 1];
                        N++;
                    }
                }
            }

            // Selects non-overlapping runs by density and writes their end positions into Blocks.
            Untergruppenselektion_MaxDichte(UG_Feld_reduziert, counter, ref Blocks);
        }



        /// <summary>
        /// Density-based selection like Untergruppenselektion_MaxDichte, with differences: runs are
        /// copied directly when none has more than one block, the containment check stops at the
        /// first match, and a run whose end equals the selected start is not trimmed. It returns
        /// without changing Blocks if a run points past the last block.
        /// </summary>
        private void Sub_Untergruppenselektion_MaxN(int N_UG, int[,] UG_Feld_reduziert, ref List<int> Blocks)
        {
            int z, n3;
            int[,] hUG_selektiert = new int[N_UG, 2];
            int[,] UG_remaining = new int[N_UG, 2];
            double[] N_Gruppen = new double[N_UG];
            double[] A = new double[N_UG];
            double[] Dichte = new double[N_UG];
            double[] SortDichte = new double[N_UG];
            int[] DichteIndex = new int[N_UG];
            double x_min = 99999;
            double x_max = -99999;

            for (z = 0; z < m_FDDWerte.m_Blk_xp.Count; z++)
            {
                if (m_FDDWerte.m_Blk_xp[z] < x_min)
                    x_min = m_FDDWerte.m_Blk_xp[z];
                if (m_FDDWerte.m_Blk_xp[z] > x_max)
                    x_max = m_FDDWerte.m_Blk_xp[z];
            }

            // GrenzeA, the range of means divided by the block count, is the smallest width
            // allowed, so a run of equal means does not divide by a zero width. Example: means
            // from 0 to 8 over 4 blocks give GrenzeA = 2.
            double GrenzeA = (x_max - x_min) / m_FDDWerte.m_Blk_xp.Count;

            double ABreite;
            double temp;
            bool bNull = false;

            for (z = 0; z < N_UG; z++)
            {
                N_Gruppen[z] = UG_Feld_reduziert[z, 1] - UG_Feld_reduziert[z, 0] + 1;


                int index1 = UG_Feld_reduziert[z, 0];
                int index2 = UG_Feld_reduziert[z, 1];
                if (index1 >= m_FDDWerte.m_Blk_xp.Count || index2 >= m_FDDWerte.m_Blk_xp.Count)
                {
                    if (m_bCrossTable)
                    {
                        WriteToLogFile("\r\nFehler : Bei Guppenbildung ist Feld zu klein !\r\n");
                    }
                    return;
                }

                UG_remaining[z, 0] = index1;
                UG_remaining[z, 1] = index2;

                ABreite = m_FDDWerte.m_Blk_xp[index2] - m_FDDWerte.m_Blk_xp[index1];

                if (ABreite < GrenzeA)
                    ABreite = GrenzeA;

                A[z] = ABreite;

                temp = N_Gruppen[z];
                temp *= temp;
                // Density is the squared number of blocks divided by the width in mean values.
                Dichte[z] = temp / ABreite;

                if (N_Gruppen[z] > 1.0)
                    bNull = true;
            }

            if (m_bCrossTable)
            {
                WriteToLogFile("\r\nUG_Feld_reduziert\r\n");
                WriteToLogFile("Startindex       Endindex       Groesse      Dichte\r\n");
                for (z = 0; z < N_UG; z++)
                {
                    string s = string.Format("      {0:D2}          {1:D2}          {2:0000000.#}     {3:00000.###}\r\n",
                                      UG_Feld_reduziert[z, 0], UG_Feld_reduziert[z, 1], N_Gruppen[z], Dichte[z]);
                    WriteToLogFile(s);
                }
                WriteToLogFile("\r\nVorabwerte von UG_remaining\r\n");
                for (int i=0; i < N_UG; i++)
				{
                    string s = string.Format("  {0:D2} - {1:D2}\r\n", UG_remaining[i, 0], UG_remaining[i, 1]);
                    WriteToLogFile(s);
                }
                WriteToLogFile("\r\n------------------------------\r\n");
            }

            if (!bNull)
            {
                for (z = 0; z < N_UG; z++)
                {
                    hUG_selektiert[z, 0] = UG_Feld_reduziert[z, 0];
                    hUG_selektiert[z, 1] = UG_Feld_reduziert[z, 1];
                }
            }
            else
            {
                int i;
                // Maximal moeglicher Startindex
                int iMaxStartIndex = -99999;
                for (z = 0; z < N_UG; z++)
                {
                    if (iMaxStartIndex < UG_Feld_reduziert[z, 0])
                    {
                        iMaxStartIndex = UG_Feld_reduziert[z, 0];
                    }
                }

                // Bestimme Untergruppe maximaler Dichte, wahle diese UG und prüfe weitere Bedingungen.
                for (i = 0; i < N_UG; i++)
                {
                    // Sorting ascending puts the highest density last, so DichteIndex[N_UG - 1]
                    // names the run to select.
                    SortierenMitIndex(Dichte, ref SortDichte, ref DichteIndex);

                    if (m_bCrossTable)
                    {
                        WriteToLogFile("\r\nSortierte Dichte Werte\r\n");
                        {
                            for (int m = 0; m < SortDichte.Length; m++)
                            {
                                string s = string.Format("            {0:00000.###}     {1:D2}\r\n", SortDichte[m], DichteIndex[m]);
                                WriteToLogFile(s);
                            }
                        }
                    }

                    // When every density is zero or negative, no run remains and -1 is recorded;
                    // later steps skip it.
                    if (SortDichte[N_UG - 1] > 0.0)
                    {
                        hUG_selektiert[i, 0] = UG_remaining[DichteIndex[N_UG - 1], 0];
                        hUG_selektiert[i, 1] = UG_remaining[DichteIndex[N_UG - 1], 1];
                    }
                    else
                    {
                        hUG_selektiert[i, 0] = -1;
                        hUG_selektiert[i, 1] = -1;
                    }

                    for (z = 0; z < N_UG; z++)
                    {
                        if ((UG_remaining[z, 0] == hUG_selektiert[i, 0]) && (UG_remaining[z, 1] == hUG_selektiert[i, 1]))
                        {
                            // -99 and -999 mark a removed run; its size m - n + 1 then equals
                            // -899, the value checked below.
                            UG_remaining[z, 0] = -99;
                            UG_remaining[z, 1] = -999;
                        }
                    }
                    if (m_bCrossTable)
                    {
                        WriteToLogFile("\r\nUG_remaining Werte\r\n");
                        {
                            for (int m = 0; m < SortDichte.Length; m++)
                            {
                                string s = string.Format("  {0:D2} - {1:D2}\r\n", UG_remaining[m, 0], UG_remaining[m, 1]);
                                WriteToLogFile(s);
                            }
                        }
                        WriteToLogFile("\r\n------------------------------\r\n");
                    }

                    for (z = 0; z < N_UG; z++)
                    {
                        
                        // A run starting inside the selected one is moved to start after it, or
                        // removed if that would pass the largest start or its own end.
                        if (UG_remaining[z, 0] >= hUG_selektiert[i, 0] &&
                            UG_remaining[z, 0] < hUG_selektiert[i, 1])
                        {
                            if( ((hUG_selektiert[i, 1] + 1) > iMaxStartIndex) ||
                                ( (hUG_selektiert[i, 1] + 1) > UG_remaining[z, 1]))
                            {
                                UG_remaining[z, 0] = -99;
                                UG_remaining[z, 1] = -999;
                            }
                            else    // checke vorhandene Werte UG_remaining[z,0]
                            {
                                UG_remaining[z, 0] = hUG_selektiert[i, 1] + 1;

                                for (n3 = 0; n3 < N_UG; n3++)
                                {
                                    // A trimmed run that lies inside another remaining run is
                                    // removed.
                                    if ((n3 != z) && (UG_remaining[z, 0] >= UG_remaining[n3, 0] &&
                                                     UG_remaining[z, 1] <= UG_remaining[n3, 1]))
                                    {
                                        UG_remaining[z, 0] = -99;
                                        UG_remaining[z, 1] = -999;
                                        break;
                                    }
                                }
                            }
                        }
                        // A run ending inside the selected one is cut to end before it, or removed
                        // if nothing would be left.
                        if (UG_remaining[z, 1] <= hUG_selektiert[i, 1] &&
                             UG_remaining[z, 1] > hUG_selektiert[i, 0])
                        {
                            if(((hUG_selektiert[i, 0] - 1) < 0) ||
                               ((hUG_selektiert[i, 1] - 1) < UG_remaining[z, 0]))
                            {
                                UG_remaining[z, 0] = -99;
                                UG_remaining[z, 1] = -999;
                            }
                            else
                            {
                                UG_remaining[z, 1] = hUG_selektiert[i, 0] - 1;

                                for (n3 = 0; n3 < N_UG; n3++)
                                {
                                    if ((n3 != z) && (UG_remaining[z, 0] >= UG_remaining[n3, 0]) &&
                                                     (UG_remaining[z, 1] <= UG_remaining[n3, 1]))
                                    {
                                        UG_remaining[z, 0] = -99;
                                        UG_remaining[z, 1] = -999;
                                        break;
                                    }
                                }
                            }
                        }
                    }



                    for (z = 0; z < N_UG; z++)
                    {
                        int n = UG_remaining[z, 0];
                        int m = UG_remaining[z, 1];
                        N_Gruppen[z] = m - n + 1;
                        // Removed runs keep density -899, so they sort first and are never
                        // selected again.
                        if (N_Gruppen[z] == -899.0)
                        {
                            Dichte[z] = -899;

                        }
                        else
					    {
                            // Live runs get their density recomputed after trimming.
                            ABreite = m_FDDWerte.m_Blk_xp[m] - m_FDDWerte.m_Blk_xp[n]; //Ausdehnung der Gruppe i im X-Raum

                            if (ABreite < GrenzeA)
                                ABreite = GrenzeA;

                            A[z] = ABreite;

                            temp = N_Gruppen[z];
                            temp *= temp;
                            Dichte[z] = temp / ABreite;
                        }
                    }
                }
            }

            if (m_bCrossTable)
            {
                WriteToLogFile("\r\nhUG_selektiert\r\n");
                for (z = 0; z < N_UG; z++)
                {
                    string s = string.Format("{0:D3}  -  {1:D3}\r\n", hUG_selektiert[z, 0], hUG_selektiert[z, 1]);
                    WriteToLogFile(s);
                }
            }

            Blocks.Clear();

            for (z = 0; z < N_UG; z++)
            {
                // Only selected end positions are kept; -1 entries are skipped.
                if (hUG_selektiert[z, 1] >= 0)
                    Blocks.Add(hUG_selektiert[z, 1]);
            }
            Blocks.Sort();

            if (Blocks.Count > 1)
            {
                // Removes duplicates from the sorted list. Because Blocks is a ref parameter, the
                // caller receives the new list.
                List<int> temp_Blocks = new List<int>();
                for (z = 1; z < Blocks.Count; z++)
                {
                    if (z == 1)
                    {
                        temp_Blocks.Add(Blocks[0]);
                    }
                    if (Blocks[z] != Blocks[z - 1])
                    {
                        temp_Blocks.Add(Blocks[z]);
                    }
                }
                Blocks.Clear();
                Blocks = temp_Blocks;
            }

            if (m_bCrossTable)
            {
                WriteToLogFile("\r\nGruppenbildung\r\n");
                for (z = 0; z < Blocks.Count; z++)
                {
                    string s = string.Format("Block  {0:D3}\r\n", Blocks[z]);
                    WriteToLogFile(s);
                }
                WriteToLogFile("\r\n\r\nGruppenbildung  von Block bis Block\r\n");
                if (Blocks.Count > 0)
                {
                    // The log shows 1-based ranges: each group runs from the previous end + 2 to
                    // its own end + 1.
                    string s = string.Format("Block  {0:D3} - {1:D3}\r\n", 1, Blocks[0] + 1);
                    WriteToLogFile(s);
                    for (z = 1; z < Blocks.Count; z++)
                    {
                        s = string.Format("Block  {0:D3} - {1:D3}\r\n", Blocks[z - 1] + 2, Blocks[z] + 1);
                        WriteToLogFile(s);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses non-overlapping runs of adjacent blocks by repeatedly taking the run with the
        /// highest density, the squared block count divided by the spread of its means, and
        /// trimming or dropping runs that overlap it. The end positions of the chosen runs, sorted
        /// and without duplicates, become Blocks.
        /// </summary>
        private void Untergruppenselektion_MaxDichte(int[,] UG_Vektor, int N_UG, ref List<int> Blocks)
        {

            // With no runs, Blocks stays as the caller passed it.
            if (N_UG == 0)
                return;

            int z, n3;
            int[,] hUG_selektiert = new int[N_UG, 2];
            int[,] UG_remaining = new int[N_UG, 2];
            double[] Dichte = new double[N_UG];
            double[] SortDichte = new double[N_UG];
            int[] DichteIndex = new int[N_UG];
            double x_min = 99999;
            double x_max = -99999;

            for (z = 0; z < m_FDDWerte.m_Blk_xp.Count; z++)
            {
                if (m_FDDWerte.m_Blk_xp[z] < x_min)
                    x_min = m_FDDWerte.m_Blk_xp[z];
                if (m_FDDWerte.m_Blk_xp[z] > x_max)
                    x_max = m_FDDWerte.m_Blk_xp[z];
            }

            double GrenzeA = (x_max - x_min) / m_FDDWerte.m_Blk_xp.Count;
            // A single run records the block count as its end, one past the last position.
            // SetzeFarben then sees one entry and leaves the colors unchanged.
            if (N_UG == 1)
            {
                hUG_selektiert[0, 0] = 1;
                hUG_selektiert[0, 1] = m_FDDWerte.m_Blk_xp.Count;
            }
            else
            {
                double ABreite;
                double step;
                // bNull starts true and turns false as soon as a run has a positive block count.
                bool bNull = true;

                //Vorgabe Startwerte Einzelgruppen
                for (z = 0; z < N_UG; z++)
                {
                    // UG_Vektor holds positions in the xp-sorted lists, so the width is the
                    // difference between the run's last and first mean.
                    ABreite = m_FDDWerte.m_Blk_xp[UG_Vektor[z, 1]] - m_FDDWerte.m_Blk_xp[UG_Vektor[z, 0]]; //Ausdehnung der Gruppe i im X-Raum

                    if (ABreite < GrenzeA)
                        ABreite = GrenzeA;

                    //Berechnung der Anzahl der Bloecke der z-ten Unterguppe
                    step = UG_Vektor[z, 1] - UG_Vektor[z, 0] + 1;
                    // Example: means 0, 1, 5, 8 with runs [0,1], [1,2], [2,3] give GrenzeA = 2 and
                    // densities 4/2 = 2, 4/4 = 1 and 4/3 ≈ 1.33.
                    Dichte[z] = step * step / ABreite;
                    UG_remaining[z, 0] = UG_Vektor[z, 0];
                    UG_remaining[z, 1] = UG_Vektor[z, 1];
                    if (step > 0.0)
                        bNull = false;
                }

                if (bNull)
                {
                    for (z = 0; z < N_UG; z++)
                    {
                        hUG_selektiert[z, 0] = UG_Vektor[z, 0];
                        hUG_selektiert[z, 1] = UG_Vektor[z, 1];
                    }
                }
                else
                {
                    // Maximal moeglicher Startindex
                    int MaxEndIndex = -99999;
                    // MaxEndIndex ends up holding the largest start of any run; a trimmed start
                    // beyond it removes the run.
                    for (z = 0; z < N_UG; z++)
                    {
                        if (MaxEndIndex < UG_Vektor[z, 0])
                        {
                            MaxEndIndex = UG_Vektor[z, 0];
                        }
                    }

                    for (int i = 0; i < N_UG; i++)
                    {
                        // Densities are sorted again each round because trimming changed them.
                        SortierenMitIndex(Dichte, ref SortDichte, ref DichteIndex);

                        if (m_bCrossTable)
                        {
                            WriteToLogFile("\r\nSortierte Dichte Werte\r\n");
                            {
                                for (int m = 0; m < SortDichte.Length; m++)
                                {
                                    string s = string.Format("            {0:00000.###}     {1:D2}\r\n", SortDichte[m], DichteIndex[m]);
                                    WriteToLogFile(s);
                                }
                            }
                        }

                        if (SortDichte[N_UG - 1] > 0.0)
                        {
                            // Continuing the example, round one selects [0,1]. [1,2] stays
                            // unchanged, since its start is not before the selected end and its
                            // end lies past it.
                            hUG_selektiert[i, 0] = UG_remaining[DichteIndex[N_UG - 1], 0];
                            hUG_selektiert[i, 1] = UG_remaining[DichteIndex[N_UG - 1], 1];
                        }
                        else
                        {
                            hUG_selektiert[i, 0] = -1;
                            hUG_selektiert[i, 1] = -1;
                        }

                        for (z = 0; z < N_UG; z++)
                        {
                            if ((UG_remaining[z, 0] == hUG_selektiert[i, 0]) && (UG_remaining[z, 1] == hUG_selektiert[i, 1]))
                            {
                                UG_remaining[z, 0] = -99;
                                UG_remaining[z, 1] = -999;
                            }
                        }
                        if (m_bCrossTable)
                        {
                            WriteToLogFile("\r\nUG_remaining Werte\r\n");
                            {
                                for (int m = 0; m < SortDichte.Length; m++)
                                {
                                    string s = string.Format("  {0:D2} - {1:D2}\r\n", UG_remaining[m, 0], UG_remaining[m, 1]);
                                    WriteToLogFile(s);
                                }
                            }
                            WriteToLogFile("\r\n------------------------------\r\n");
                        }

                        for (z = 0; z < N_UG; z++)
                        {

                            // A run starting inside the selected one, before its end, is moved to
                            // start behind it, or removed if the new start exceeds MaxEndIndex or
                            // its own end.
                            if (UG_remaining[z, 0] >= hUG_selektiert[i, 0] &&
                                UG_remaining[z, 0] < hUG_selektiert[i, 1])
                            {
                                if (((hUG_selektiert[i, 1] + 1) > MaxEndIndex) ||
                                    ((hUG_selektiert[i, 1] + 1) > UG_remaining[z, 1]))
                                {
                                    UG_remaining[z, 0] = -99;
                                    UG_remaining[z, 1] = -999;
                                }
                                else    // checke vorhandene Werte UG_remaining[z,0]
                                {
                                    UG_remaining[z, 0] = hUG_selektiert[i, 1] + 1;

                                    for (n3 = 0; n3 < N_UG; n3++)
                                    {
                                        if ((n3 != z) && (UG_remaining[z, 0] >= UG_remaining[n3, 0] &&
                                                         UG_remaining[z, 1] <= UG_remaining[n3, 1]))
                                        {
                                            UG_remaining[z, 0] = -99;
                                            UG_remaining[z, 1] = -999;
                                        }
                                    }
                                }
                            }
                            // A run ending inside the selected range is cut to end before the
                            // selected start. In the example, round two selects [2,3] and cuts
                            // [1,2] to [1,1], which round three then selects.
                            if (UG_remaining[z, 1] <= hUG_selektiert[i, 1] &&
                                 UG_remaining[z, 1] >= hUG_selektiert[i, 0])
                            {
                                if (((hUG_selektiert[i, 0] - 1) < 0) ||
                                    ((hUG_selektiert[i, 1] - 1) < UG_remaining[z, 0]))
                                {
                                    UG_remaining[z, 0] = -99;
                                    UG_remaining[z, 1] = -999;
                                }
                                else
                                {
                                    UG_remaining[z, 1] = hUG_selektiert[i, 0] - 1;

                                    for (n3 = 0; n3 < N_UG; n3++)
                                    {
                                        if ((n3 != z) && (UG_remaining[z, 0] >= UG_remaining[n3, 0]) &&
                                                         (UG_remaining[z, 1] <= UG_remaining[n3, 1]))
                                        {
                                            UG_remaining[z, 0] = -99;
                                            UG_remaining[z, 1] = -999;
                                        }
                                    }
                                }
                            }
                        }
                        for (z = 0; z < N_UG; z++)
                        {
                            step = UG_remaining[z, 1] - UG_remaining[z, 0] + 1;
                            // -899 is the size of a run marked removed with -99 and -999.
                            if (step == -899.0)
                            {
                                Dichte[z] = -899;
                            }
                            else
                            {
                                // Width and density of a live run are recomputed from its trimmed
                                // ends.
                                ABreite = m_FDDWerte.m_Blk_xp[UG_remaining[z, 1]] - m_FDDWerte.m_Blk_xp[UG_remaining[z, 0]]; //Ausdehnung der Gruppe i im X-Raum

                                if (ABreite < GrenzeA)
                                    ABreite = GrenzeA;

                                //Berechnung der Anzahl der Bloecke der z-ten Unterguppe
                                step = UG_remaining[z, 1] - UG_remaining[z, 0] + 1;
                                Dichte[z] = step * step / ABreite;
                            }
                        }
                    }
                }
            }

            if (m_bCrossTable)
            {
                WriteToLogFile("\r\nhUG_selektiert\r\n");
                for (z = 0; z < N_UG; z++)
                {
                    string s = string.Format("{0:D3}  -  {1:D3}\r\n", hUG_selektiert[z, 0], hUG_selektiert[z, 1]);
                    WriteToLogFile(s);
                }
            }

            Blocks.Clear();

            for (z = 0; z < N_UG; z++)
            {
                if (hUG_selektiert[z, 1] >= 0)
                    Blocks.Add(hUG_selektiert[z, 1]);
            }
            // In the example the ends 1, 3 and 1 become [1, 3], so SetzeFarben gives positions 0
            // and 1 the first color and positions 2 and 3 the second.
            Blocks.Sort();

            if (Blocks.Count > 1)
            {
                List<int> temp_Blocks = new List<int>();
                for (z = 1; z < Blocks.Count; z++)
                {
                    if (z == 1)
                    {
                        temp_Blocks.Add(Blocks[0]);
                    }
                    if (Blocks[z] != Blocks[z - 1])
                    {
                        temp_Blocks.Add(Blocks[z]);
                    }
                }
                Blocks.Clear();
                Blocks = temp_Blocks;
            }

            if (m_bCrossTable)
            {
                WriteToLogFile("\r\nGruppenbildung\r\n");
                for (z = 0; z < Blocks.Count; z++)
                {
                    string s = string.Format("Block  {0:D3}\r\n", Blocks[z]);
                    WriteToLogFile(s);
                }
                WriteToLogFile("\r\n\r\nGruppenbildung  von Block bis Block\r\n");
                if (Blocks.Count > 0)
                {
                    string s = string.Format("Block  {0:D3} - {1:D3}\r\n", 1, Blocks[0] + 1);
                    WriteToLogFile(s);
                    for (z = 1; z < Blocks.Count; z++)
                    {
                        s = string.Format("Block  {0:D3} - {1:D3}\r\n", Blocks[z - 1] + 2, Blocks[z] + 1);
                        WriteToLogFile(s);
                    }
                }
            }
        }


        /// <summary>
        /// Test auf Normalverteilung nach Anderson-Darling innerhalb eines Blocks
        /// </summary>
        public bool AndersonDarling(double w)
        {
            // Tests each block separately for normality, using its stored mean and standard
            // deviation. The first block that fails, or any block with zero spread or fewer than
            // five values, stops the loop and returns false.
            double fp, fq, fpi;
            double li = 0, an;
            double cbeo = 0.631;
            int i, k;
            int n = m_FDDWerte.m_Blk_xp.Count;
            int anzMomentWert = m_Ew_x.Count;
            int blkNr, anz;
            bool bReturn = true;
            List<double> werte = new List<double>();

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nAnderson-Darling Test\r\n");
                WriteToLogFile(s);
            }

            // The critical value is chosen by w. The 0.99 used by BuildGroups falls into the third
            // range and gives 1.035; w at or above 0.9901 keeps 0.631.
            if (w < 0.9501)
                cbeo = 0.752;
            else if (w < 0.97501)
                cbeo = 0.873;
            else if (w < 0.9901)
                cbeo = 1.035;

            if (m_bLogFileEw)
            {
                WriteToLogFile("  BlockNr     Fbeo       Ftab     Normalverteilt\r\n");
            }

            for (i = 0; i < n; i++)
            {
                if (m_FDDWerte.m_Blk_s[i] < double.Epsilon)
                {
                    WriteToLogFile("s == 0 -> Division durch 0 !\r\n");
                    bReturn = false;
                    break;
                }

                blkNr = m_FDDWerte.m_Blk_Nr[i];
                anz = m_FDDWerte.m_Blk_n[i];

                if (anz < 5)
                {
                    string s = string.Format("Zu wenig Messwerte ({0:D}) in Block {1:D} !\r\n", anz, blkNr + 1);
                    WriteToLogFile(s);
                    WriteToLogFile("Mindestens 5 Messwerte pro Block notwendig\r\n");
                    WriteToLogFile("Anderson-Darling Test wird abgebrochen\r\n");
                    bReturn = false;
                    break;
                }

                li = 0;
                werte.Clear();
                // Values of the block are collected by number from the ascending list, so werte is
                // sorted.
                for (k = 0; k < anzMomentWert; k++)
                {
                    if (m_Ew_BlkNr[k] == blkNr)
                    {
                        werte.Add(m_Ew_x[k]);
                    }
                }

                anz = werte.Count;

                // Pairs the k-th smallest value with the k-th largest: li sums (2k - 1) (ln F(x_k)
                // + ln(1 - F(x_(n+1-k)))) with k counted from 1.
                for (k = 0; k < anz; k++)
                {
                    fp = StatistikEw.NormVertFunk((werte[k] - m_FDDWerte.m_Blk_xp[i]) / m_FDDWerte.m_Blk_s[i]);
                    fq = StatistikEw.NormVertFunk((werte[anz - 1 - k] - m_FDDWerte.m_Blk_xp[i]) / m_FDDWerte.m_Blk_s[i]);
                    fpi = 1 - fq;
                    // A probability of zero would leave the logarithm undefined.
                    if ((fpi < double.Epsilon) || (fp < double.Epsilon))
                    {
                        WriteToLogFile("qi oder pi gleich 0 -> ln(0) nicht definiert !\r\n");
                        bReturn = false;
                        break;
                    }
                    fp = Math.Log(fp);
                    fpi = Math.Log(fpi);
                    li += (2 * (k + 1) - 1) * (fp + fpi);
                }
                if (!bReturn)
                    break;

                if (Math.Abs(li) < double.Epsilon)
                {
                    WriteToLogFile("s == 0 -> Division durch 0 !\r\n");
                    bReturn = false;
                    break;
                }

                // A^2 = -li / n - n, scaled by 1 + 0.75 / n + 2.25 / n^2. Example: n = 5 gives the
                // factor 1 + 0.15 + 0.09 = 1.24.
                an = (-1.0 / anz * li - anz) * (1.0 + 0.75 / anz + 2.25 / (anz * anz));

                if (m_bLogFileEw)
                {
                    string ja = "Ja";
                    if (an >= cbeo)
                        ja = "Nein";

                    string s = string.Format("  {0:D4}   {1:0000000.000} {2:0000000.000}      ", blkNr + 1, an, cbeo);
                    s += ja + "\r\n";
                    WriteToLogFile(s);
                }

                // Reaching the critical value already counts as not normal.
                if (an >= cbeo)
                {
                    bReturn = false;
                    break;
                }
            }


            if (m_bLogFile)
            {
                string s = string.Format("Ende-Zeit  : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                if (bReturn)
                    WriteToLogFile("Alle Bloecke normalverteilt\r\n");
                else
                    WriteToLogFile("Mindestens ein Block nicht normalverteilt (Abbruch beim ersten gefundenen Block)\r\n");
                WriteToLogFile(s);
            }

            return bReturn;
        }

        /// <summary>
        /// Sortiert einfuegen in m_Ew_x
        /// </summary>
        /// <param name="msw">Messwert</param>
        /// <param name="BlkNr">Blocknummer</param>
        private void SortIntoEw(double msw, int BlkNr)
        {

            // Binary insertion that keeps m_Ew_x ascending and m_Ew_BlkNr aligned with it.
            int n = m_Ew_x.Count;

            if (n == 0) 		// B-Darstellung
            {
                m_Ew_x.Add(msw);
                m_Ew_BlkNr.Add(BlkNr);
                return;
            }

            // A value larger than the current maximum is appended without searching; equal values
            // go through the search.
            if (msw > m_Ew_x[n - 1])		// falls noch groesser als letzter der Werte -> letzter in Liste
            {
                m_Ew_x.Add(msw);
                m_Ew_BlkNr.Add(BlkNr);
                return;
            }

            int li = 0;
            int re = n - 1;

            int mi;
            bool schleife = true;
            do
            {
                // Narrows to the first position whose value is not smaller than msw, so a new
                // value goes in front of equal ones. Example: inserting 3 into [1, 3, 3, 7] ends
                // with li = 1 and puts the new entry at index 1.
                mi = (li + re) / 2;
                if (msw > m_Ew_x[mi])
                    li = mi + 1;
                else
                    re = mi - 1;

                if (re < li)
                    schleife = false;
            } while (schleife);

            m_Ew_x.Insert(li, msw);
            m_Ew_BlkNr.Insert(li, BlkNr);
        }

        /// <summary>
        /// Pairwise comparison of block means for unequal variances. Each pair gets its own degrees
        /// of freedom and a threshold from the range table, and significant pairs go into the cross
        /// table. Returns false on no blocks or a zero term; otherwise true, whatever the groups
        /// are.
        /// </summary>
        public bool GamesHowell(ref List<int> Blocks)
        {
            int AnzBlocks = m_FDDWerte.m_Blk_xp.Count;
            bool bReturn = false;
            char[] KreuzTabelle;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nGames-Howell Test\r\n");
                WriteToLogFile(s);
            }

            if (AnzBlocks <= 0)
            {
                WriteToLogFile("Zu wenig Bloecke !\r\n");
                return false;
            }

            KreuzTabelle = new char[AnzBlocks * AnzBlocks];

            if (KreuzTabelle != null)
            {
                double SRBeo_Wert;
                double SRTab_Wert;
                double s4, s44, s4_4;
                double v;
                int freiheitsgrad;
                int i, j;

                for (i = 0; i < AnzBlocks; i++)
                {
                    for (j = 0; j < AnzBlocks; j++)
                    {
                        double si2 = m_FDDWerte.m_Blk_s[i] * m_FDDWerte.m_Blk_s[i];
                        s4 = si2 * si2;
                        s44 = s4;
                        double sj2 = m_FDDWerte.m_Blk_s[j] * m_FDDWerte.m_Blk_s[j];
                        s4_4 = sj2 * sj2;

                        int ni = m_FDDWerte.m_Blk_n[i];
                        int nj = m_FDDWerte.m_Blk_n[j];

                        v = si2 / ni + sj2 / nj;

                        // Checked after v is computed. A zero size makes the terms infinite or
                        // undefined, and the fourth power checked is the one of block i.
                        if ((ni == 0) || (nj == 0) || (Math.Abs(v) < double.Epsilon) || (Math.Abs(s44) < double.Epsilon))
                        {
                            WriteToLogFile("Division durch 0 bei vij Berechnung!\r\n");
                            return false;
                        }

                        // Welch-type degrees of freedom v^2 / (s_i^4 / (n_i^2 (n_i - 1)) + s_j^4 /
                        // (n_j^2 (n_j - 1))), truncated to int. Example: s = 1 and n = 10 in both
                        // blocks give v = 0.2 and 0.04 / (2 / 900) = 18.
                        freiheitsgrad = (int)(v * v / (s44 / (ni * ni * (ni - 1)) + s4_4 / (nj * nj * (nj - 1))));

                        // Degrees of freedom above 40 are collapsed into a few bands inside
                        // GetSRTabelle.
                        SRTab_Wert = GetSRTabelle(freiheitsgrad, AnzBlocks);

                        double v1 = Math.Abs(m_FDDWerte.m_Blk_xp[i] - m_FDDWerte.m_Blk_xp[j]);

                        // Threshold q / sqrt(2) * sqrt(s_i^2 / n_i + s_j^2 / n_j).
                        SRBeo_Wert = SRTab_Wert / Math.Sqrt(2) * Math.Sqrt(v);
                        if (v1 > SRBeo_Wert)
                            KreuzTabelle[i * AnzBlocks + j] = (char)1;
                        else
                            KreuzTabelle[i * AnzBlocks + j] = (char)0;
                    }
                }

                if (m_bCrossTable)
                {
                    string s = "";
                    WriteToLogFile("\r\nKreuztabelle\r\n");
                    for (i = 0; i < AnzBlocks; i++)
                    {
                        for (j = 0; j < AnzBlocks; j++)
                        {
                            s += ((char)(KreuzTabelle[i * AnzBlocks + j] + '0')).ToString();
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);
                }
                KreuzTabelleAuswerten(KreuzTabelle, AnzBlocks, ref Blocks);
                bReturn = true;
            }

            if (m_bLogFile)
            {
                string s = string.Format("Ende-Zeit   : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                if (bReturn)
                    WriteToLogFile("Return-Wert : true\r\n");
                else
                    WriteToLogFile("Return-Wert : false\r\n");
                WriteToLogFile(s);
            }

            return bReturn;
        }

        /// <summary>
        /// Pairwise comparison of block means with a common variance. s2 is the squared value of
        /// GetBlkSigmaDach from the block statistics, and a pair differs when its mean gap exceeds
        /// sqrt(s2 (1/n_i + 1/n_j) (k - 1) F).
        /// </summary>
        public bool Scheffe(ref List<int> Blocks, double w)
        {
            double Quant, wert;
            int anz = m_FDDWerte.m_Blk_xp.Count;
            bool bReturn = false;
            double s2 = m_statEwBlk.GetBlkStatistik().GetBlkSigmaDach();
            s2 *= s2;
            char[] KreuzTabelle;

            if (m_bLogFile)
            {
                string s = string.Format("Start-Zeit  : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("\r\nScheffe Test\r\n");
                WriteToLogFile(s);
            }

            if (anz <= 0)
            {
                WriteToLogFile("Zu wenig Bloecke !\r\n");
                return false;
            }

            KreuzTabelle = new char[anz * anz];

            if (KreuzTabelle != null)
            {
                double Tjk, Lij;
                double m_n = 0;
                int i, j;

                for (i = 0; i < anz; i++)
                {
                    m_n += m_FDDWerte.m_Blk_n[i];
                }

                // Mean block size. As in UVA, the second F degree of freedom is round(k (mean n -
                // 1)). Example: 4 blocks of 6 values give FQuant(3, 20, w).
                m_n /= anz;

                Quant = StatistikEw.FQuant(anz - 1, (long)Math.Round(anz * (m_n - 1)), w);

                for (i = 0; i < anz; i++)
                {
                    for (j = 0; j < anz; j++)
                    {
                        int ni = m_FDDWerte.m_Blk_n[i];
                        int nj = m_FDDWerte.m_Blk_n[j];

                        if (ni == 0 || nj == 0)
                        {
                            WriteToLogFile("ni oder nj gleich 0 -> Division durch 0 !\r\n");
                            return false;
                        }

                        wert = s2 * (1.0 / ni + 1.0 / nj) * (anz - 1) * Quant;

                        // A zero threshold returns false without a log message.
                        if (Math.Abs(wert) < double.Epsilon)
                        {
                            return false;
                        }

                        double v = Math.Abs(m_FDDWerte.m_Blk_xp[i] - m_FDDWerte.m_Blk_xp[j]);
                        Tjk = Math.Sqrt(wert);

                        if (v > Tjk)
                            KreuzTabelle[i * anz + j] = (char)1;
                        else
                            KreuzTabelle[i * anz + j] = (char)0;
                    }
                }

                if (m_bCrossTable)
                {
                    string s = "";
                    WriteToLogFile("\r\nKreuztabelle\r\n");
                    for (i = 0; i < anz; i++)
                    {
                        for (j = 0; j < anz; j++)
                        {
                            s += ((char)(KreuzTabelle[i * anz + j] + '0')).ToString();
                        }
                        s += "\r\n";
                    }
                    WriteToLogFile(s);
                }
                KreuzTabelleAuswerten(KreuzTabelle, anz, ref Blocks);
                bReturn = true;
            }

            if (m_bLogFile)
            {
                string s = string.Format("Ende-Zeit   : {0:D} ms\r\n", (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                if (bReturn)
                    WriteToLogFile("Return-Wert : true\r\n");
                else
                    WriteToLogFile("Return-Wert : false\r\n");
                WriteToLogFile(s);
            }

            return bReturn;
        }


        /// <summary>
        /// Looks up a studentized range value by degrees of freedom v and number of groups k. Rows
        /// cover v = 1 to 40 followed by four bands for larger v; columns cover k = 2 to 20.
        /// </summary>
        private double GetSRTabelle(int v, int k)
        {
            double[,] SRTabelle = new double[,]		// Werte aus Stoch
                {{17.97,26.98,32.82,37.08,40.41,43.12,45.4,47.36,49.07,50.59,51.96,53.2,54.33,55.36,56.32,57.22,58.04,58.83,59.56},
                    {6.09,8.33,9.8,10.88,11.74,12.44,13.03,13.54,13.99,14.39,14.75,15.08,15.38,15.65,15.91,16.14,16.37,16.57,16.77},
                    {4.50,5.91,6.82,7.50,8.04,8.48,8.85,9.18,9.46,9.72,9.95,10.15,10.35,10.52,10.69,10.84,10.98,11.11,11.24},
                    {3.93,5.04,5.76,6.29,6.71,7.05,7.35,7.60,7.83,8.03,8.21,8.37,8.52,8.66,8.79,8.91,9.03,9.13,9.23},
                    {3.64,4.60,5.22,5.67,6.03,6.33,6.58,6.80,6.99,7.17,7.32,7.47,7.60,7.72,7.83,7.93,8.03,8.12,8.21},
                    {3.46,4.34,4.9,5.3,5.63,5.9,6.12,6.32,6.49,6.65,6.79,6.92,7.03,7.14,7.24,7.34,7.43,7.51,7.59},
                    {3.34,4.16,4.68,5.06,5.36,5.61,5.82,6,6.16,6.3,6.43,6.55,6.66,6.76,6.85,6.94,7.02,7.1,7.17},
                    {3.26,4.04,4.53,4.89,5.17,5.4,5.6,5.77,5.92,6.05,6.18,6.29,6.39,6.48,6.57,6.65,6.73,6.8,6.87},
                    {3.20,3.95,4.41,4.76,5.02,5.24,5.43,5.59,5.74,5.87,5.98,6.09,6.19,6.28,6.36,6.44,6.51,6.58,6.64},
                    {3.15,3.88,4.33,4.65,4.91,5.12,5.3,5.46,5.6,5.72,5.83,5.93,6.03,6.11,6.19,6.27,6.34,6.4,6.47},
                    {3.11,3.82,4.26,4.57,4.82,5.03,5.2,5.35,5.49,5.61,5.71,5.81,5.9,5.98,6.06,6.13,6.2,6.27,6.33},
                    {3.08,3.77,4.2,4.51,4.75,4.95,5.12,5.27,5.39,5.51,5.61,5.71,5.8,5.88,5.95,6.02,6.09,6.15,6.21},
                    {3.06,3.73,4.15,4.45,4.69,4.88,5.05,5.19,5.32,5.43,5.53,5.63,5.71,5.79,5.86,5.93,5.99,6.05,6.11},
                    {3.03,3.7,4.11,4.41,4.64,4.83,4.99,5.13,5.25,5.36,5.46,5.55,5.64,5.71,5.79,5.85,5.91,5.97,6.03},
                    {3.01,3.67,4.08,4.37,4.59,4.78,4.94,5.08,5.2,5.31,5.4,5.49,5.57,5.65,5.72,5.78,5.85,5.9,5.96},
                    {3,3.65,4.05,4.33,4.56,4.74,4.9,5.03,5.15,5.26,5.35,5.44,5.52,5.59,5.66,5.73,5.79,5.84,5.9},
                    {2.98,3.63,4.02,4.30,4.52,4.70,4.86,4.99,5.11,5.21,5.31,5.39,5.47,5.54,5.61,5.67,5.73,5.79,5.84},
                    {2.97,3.61,4.00,4.28,4.49,4.67,4.82,4.96,5.07,5.17,5.27,5.35,5.43,5.5,5.57,5.63,5.69,5.74,5.79},
                    {2.96,3.59,3.98,4.25,4.47,4.65,4.79,4.92,5.04,5.14,5.23,5.31,5.39,5.46,5.53,5.59,5.65,5.7,5.75},
                    {2.95,3.58,3.96,4.23,4.45,4.62,4.77,4.9,5.01,5.11,5.20,5.28,5.36,5.43,5.49,5.55,5.61,5.66,5.71},
                    {2.94,3.56,3.94,4.21,4.43,4.60,4.74,4.87,4.98,5.08,5.17,5.25,5.33,5.40,5.46,5.52,5.58,5.62,5.67},
                    {2.93,3.55,3.93,4.20,4.41,4.58,4.72,4.85,4.96,5.05,5.15,5.23,5.30,5.37,5.43,5.49,5.55,5.59,5.64},
                    {2.93,3.54,3.91,4.18,4.39,4.56,4.70,4.83,4.94,5.03,5.12,5.20,5.27,5.34,5.40,5.46,5.52,5.57,5.62},
                    {2.92,3.53,3.90,4.17,4.37,4.54,4.68,4.81,4.92,5.01,5.10,5.18,5.25,5.32,5.38,5.44,5.49,5.55,5.59},
                    {2.91,3.52,3.89,4.16,4.36,4.52,4.66,4.79,4.9,4.99,5.08,5.16,5.23,5.3,5.36,5.42,5.48,5.52,5.57},
                    {2.91,3.51,3.88,4.14,4.34,4.51,4.65,4.78,4.89,4.97,5.06,5.14,5.21,5.28,5.34,5.40,5.46,5.50,5.55},
                    {2.9,3.51,3.87,4.13,4.33,4.5,4.63,4.76,4.87,4.96,5.04,5.12,5.19,5.26,5.32,5.38,5.43,5.48,5.53},
                    {2.9,3.50,3.86,4.12,4.32,4.48,4.62,4.75,4.86,4.94,5.03,5.11,5.18,5.24,5.30,5.36,5.42,5.46,5.51},
                    {2.89,3.49,3.85,4.11,4.31,4.47,4.61,4.73,4.84,4.93,5.01,5.09,5.16,5.23,5.29,5.35,5.40,5.44,5.49},
                    {2.89,3.49,3.85,4.10,4.30,4.46,4.60,4.72,4.82,4.92,5.00,5.08,5.15,5.21,5.27,5.33,5.38,5.43,5.47},
                    {2.88,3.48,3.83,4.09,4.29,4.45,4.59,4.71,4.82,4.91,4.99,5.07,5.14,5.20,5.26,5.32,5.37,5.41,5.46},
                    {2.88,3.48,3.83,4.09,4.28,4.44,4.58,4.70,4.81,4.89,4.98,5.06,5.13,5.19,5.24,5.30,5.35,5.40,5.45},
                    {2.88,3.47,3.82,4.08,4.27,4.44,4.57,4.69,4.8,4.88,4.97,5.04,5.11,5.17,5.23,5.29,5.34,5.39,5.44},
                    {2.87,3.47,3.82,4.07,4.27,4.43,4.56,4.68,4.79,4.87,4.96,5.03,5.10,5.16,5.22,5.28,5.33,5.37,5.42},
                    {2.87,3.46,3.81,4.07,4.26,4.42,4.55,4.67,4.78,4.86,4.95,5.02,5.09,5.15,5.21,5.27,5.32,5.36,5.41},
                    {2.87,3.46,3.81,4.06,4.25,4.41,4.55,4.66,4.77,4.85,4.94,5.01,5.08,5.14,5.20,5.26,5.31,5.35,5.40},
                    {2.87,3.45,3.80,4.05,4.25,4.41,4.54,4.65,4.76,4.84,4.93,5.0,5.08,5.14,5.19,5.25,5.30,5.34,5.39},
                    {2.86,3.45,3.80,4.05,4.24,4.40,4.53,4.64,4.75,4.84,4.92,5.0,5.07,5.13,5.18,5.24,5.29,5.33,5.38},
                    {2.86,3.44,3.79,4.04,4.24,4.40,4.53,4.64,4.75,4.83,4.92,4.99,5.06,5.12,5.17,5.23,5.28,5.32,5.37},
                    {2.86,3.44,3.79,4.04,4.23,4.39,4.52,4.63,4.73,4.82,4.9,4.98,5.04,5.11,5.16,5.22,5.27,5.31,5.36},
                    {2.84, 3.41, 3.76, 4.0, 4.19, 4.34, 4.47, 4.58,4.69, 4.76, 4.85, 4.92, 4.99, 5.05, 5.1, 5.15, 5.2, 5.24, 5.29},
                    {2.83, 3.40, 3.74, 3.98, 4.16, 4.31, 4.44, 4.55,4.65, 4.73, 4.81, 4.88, 4.94, 5.0, 5.06, 5.11, 5.15, 5.20, 5.24},
                    {2.80, 3.36, 3.68, 3.92, 4.10, 4.24, 4.36, 4.47,4.56, 4.64, 4.71, 4.78, 4.84, 4.9, 4.95, 5.0, 5.04, 5.09, 5.13},
                    {2.77, 3.31, 3.63, 3.86, 4.03, 4.17, 4.29, 4.39,4.47, 4.55, 4.62, 4.68, 4.74, 4.8, 4.85, 4.89, 4.93, 4.97, 5.01}
                };
            // k is clamped to 2..20 and v below 1 is set to 1. v from 41 to 45 uses row 40, 46 to
            // 55 the band for 50, 56 to 90 the band for 60, 91 to 120 the band for 120, and
            // anything larger the last band.
            if (k > 20)
                k = 20;
            if (k < 2)
                k = 2;
            if (v < 1)
                v = 1;
            if ((v > 40) && (v <= 45))
                v = 40;
            if ((v > 45) && (v <= 55))
                v = i_MaxBlk;
            if ((v > 55) && (v <= 90))
                v = 60;
            if ((v > 90) && (v <= 120))
                v = 120;
            if (v > 120)
                v = 1000;

            // The four bands map to rows 41 to 44 before the shift to zero-based indices. Example:
            // v = 50 and k = 5 give row index 40 and column index 3; v = 1000 gives row index 43.
            if (v > 40)
            {
                switch (v)
                {
                    case 50: v = 41; break;
                    case 60: v = 42; break;
                    case 120: v = 43; break;
                    default: v = 44; break;
                }
            }
            v -= 1;
            k -= 2;
            return SRTabelle[v, k];
        }


        /// <summary>
        /// Array wrapper for the list overload: copies Ew into a list, ranks it, and copies the
        /// ranks back only if Ew_Rang is long enough. Otherwise Ew_Rang keeps its old contents,
        /// while C is still set.
        /// </summary>
        private void GetRangWerte(double[] Ew, ref double[] Ew_Rang, out double C)
        {
            List<double> EwWerte = new List<double>();
            List<double> EwRang = new List<double>();
            int n = Ew.Length;

            for (int i = 0; i < n; i++)
            {
                EwWerte.Add(Ew[i]);
            }
            C = 0.0;
            GetRangWerte(EwWerte, ref EwRang, out C);

            if (EwRang.Count <= Ew_Rang.Length)
            {
                for (int i = 0; i < EwRang.Count; i++)
                {
                    Ew_Rang[i] = EwRang[i];
                }
            }
        }


        /// <summary>
        /// Einzelwerte sind bereits sortiert uebergeben worden
        /// </summary>
        private void GetRangWerte(List<double> Ew, ref List<double> Ew_Rang, out double C)
        {
            // Assigns ranks to values that are already sorted; tied values get the mean of their
            // positions. The size of each tie run feeds the correction C = 1 - sum(t^3 - t) / (N^3
            // - N).
            float rang;
            int n;
            int i = 0;
            int l = Ew.Count;
            List<long> Rang_Anz = new List<long>();

            C = 0.0;

            Ew_Rang.Clear();
            while (i < l)
            {
                // Example: values 1, 2, 2, 5 give ranks 1, 2.5, 2.5, 4 and tie runs 1, 2, 1. The
                // sum is 6 and C = 1 - 6 / (64 - 4) = 0.9.
                rang = i + 1;
                n = 1;
                for (int k = i + 1; k < l; k++)
                {
                    // Only exact equality between neighbours forms a tie, which is why the input
                    // must be sorted.
                    if (Ew[i] != Ew[k])
                        break;
                    rang += k + 1;
                    n++;
                }
                // Rank sums and averaged ranks are held in float.
                rang /= n;

                for (int k = 0; k < n; k++)
                {
                    Ew_Rang.Add(rang);
                }
                Rang_Anz.Add(n);
                i += n;
            }

            double sum = 0;
            for (i = 0; i < Rang_Anz.Count; i++)
                sum += (Rang_Anz[i] * Rang_Anz[i] * Rang_Anz[i] - Rang_Anz[i]);

            // The cube of l is computed in double.
            double y = (double)l * (double)l * (double)l;
            C = 1.0 - 1.0 / (y - l) * sum;

            if (m_bLogFile)
            {
                string s = string.Format("Anzahl Einzelwerte : {0:D}\r\n" +
                                         "Anzahl Bloecke     : {1:D}\r\n" +
                                         "Ende-Zeit          : {2:D} ms\r\n",
                                  m_Ew_x.Count, m_FDDWerte.GetAnzahl(),
                                  (DateTime.Now.Ticks / 10000 - m_LogStartTime));
                WriteToLogFile(s);
            }

            // The detailed dump lists single values with ranks and then per-block mean ranks.
            // Exceptions while writing are caught and logged, so the ranks and C already computed
            // stay as they are.
            if (m_bLogFileEw)
            {
                List<double> Rang_Mittel = new List<double>();
                try
                {
                    string s;
                    WriteToLogFile("\r\nEinzelwerte\r\n\r\n");
                    WriteToLogFile("  Nr.  BlockNummer  Rang    Wert\r\n\r\n");
                    for (i = 0; i < m_Ew_x.Count; i++)
                    {
                        s = string.Format("{0:D4}      {1:D4}     {2:0000.00}  {3:00000.00000}\r\n",
                                          i + 1, m_Ew_BlkNr[i] + 1, Ew_Rang[i], m_Ew_x[i]);
                        WriteToLogFile(s);
                    }


                    int n2 = m_Ew_x.Count;
                    StatistikEw stat = m_statEwBlk.GetEwStatistik();
                    s = string.Format("\r\nx.  :   {0:00000.00000}\r\n", stat.GetMittelwert());
                    WriteToLogFile(s);
                    s = string.Format("\r\ns   :   {0:00000.00000}\r\n", stat.GetStdAbw());
                    WriteToLogFile(s);

                    int n1 = m_FDDWerte.GetAnzahl();
                    for (i = 0; i < n1; i++)
                    {
                        int nr = m_FDDWerte.GetBlkNr(i);
                        double rangSumme = 0;
                        for (int k = 0; k < n2; k++)
                        {
                            if (m_Ew_BlkNr[k] == nr)
                                rangSumme += Ew_Rang[k];
                        }
                        // Mean rank of a block: rank sum over its values divided by the stored
                        // block size, with the sum cast to float.
                        Rang_Mittel.Add((float)rangSumme / m_FDDWerte.GetAnzMswInBlk(i));
                    }
                    WriteToLogFile("\r\n\r\nBlockstatistik\r\n\r\n");
                    WriteToLogFile("  Rang  BlockNummer        x.        n         s        mittl. Rangwert\r\n\r\n");
                    for (i = 0; i < n1; i++)
                    {
                        s = string.Format("{0:D4}     {1:D4}         {2:00000.00000}  {3:D4}   {4:00000.00000}  {5:00000.00000}\r\n",
                                  i + 1, m_FDDWerte.GetBlkNr(i) + 1, m_FDDWerte.GetMittelwert(i),
                                  m_FDDWerte.GetAnzMswInBlk(i), m_FDDWerte.GetStdAbw(i), Rang_Mittel[i]);
                        WriteToLogFile(s);
                    }
                    StatistikBlk stat_blk = m_statEwBlk.GetBlkStatistik();
                    s = string.Format("\r\nx.. : {0:00000.00000}\r\n", stat_blk.GetBlkMittelwert());
                    WriteToLogFile(s);
                    s = string.Format("sI  : {0:00000.00000}\r\n", stat_blk.GetBlkSigmaDach());
                    WriteToLogFile(s);

                }
                catch (Exception ex)
                {
                    LogManager.TrackError(ex);
                    WriteToLogFile("Fehler beim Schreiben ins LogFile !\r\n");
                }
            }
        }

        /// <summary>
        /// Runs the two-sample F test only when exactly two blocks are stored; otherwise it returns
        /// false with zero outputs.
        /// </summary>
        public bool FTest(double alpha, out double Ftab, out double Fbeo)
        {
            bool flag = false;
            Ftab = 0;
            Fbeo = 0;
            if ((m_FDDWerte.m_Blk_s.Count == 2) && (m_FDDWerte.m_Blk_n.Count == 2))
            {
                flag = FTest(m_FDDWerte.m_Blk_s[0], m_FDDWerte.m_Blk_s[1], m_FDDWerte.m_Blk_n[0], m_FDDWerte.m_Blk_n[1],
                                                          alpha, out Ftab, out Fbeo);
            }
            return flag;
        }

        public bool FTest(double s1, double s2, int n1, int n2, double alpha, out double Ftab, out double Fbeo)
        {
            bool flag = false;
            // alpha is given in percent: w = (1 - alpha / 100) / 2, so alpha = 5 gives 0.475.
            double w = (1.0 - alpha / 100) / 2;
            Ftab = 0;
            Fbeo = 0;

            // The larger variance goes on top, so Fbeo is at least 1.
            if (s1 > s2)
                Fbeo = s1 * s1 / (s2 * s2);
            else
                Fbeo = s2 * s2 / (s1 * s1);

            // Ftab is the reciprocal of FQuant for the two degrees of freedom at w. true means the
            // variances count as equal.
            Ftab = 1 / StatistikEw.FQuant(n1 - 1, n2 - 1, w);

            if (Fbeo <= Ftab)
                flag = true;

            if (m_bLogFile)
            {
                string s;
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("F-Test\r\n");
                s = string.Format("Fbeo       : {0:00000.00000}\r\n", Fbeo);
                WriteToLogFile(s);
                s = string.Format("Ftab       : {0:00000.00000}\r\n", Ftab);
                WriteToLogFile(s);
                if (flag)
                    WriteToLogFile("\r\nFbeo <= Ftab   :   Varianzen sind homogen, Voraussetzung fuer t-Test erfuellt\r\n");
                else
                    WriteToLogFile("\r\nFbeo >  Ftab   :   Varianzen nicht homogen, Voraussetzung fuer t-Test nicht erfuellt\r\n");
            }
            return flag;
        }

        /// <summary>
        /// Runs the pooled t test only when exactly two blocks are stored; otherwise it returns
        /// false with zero outputs.
        /// </summary>
        public bool TTest(double alpha, out double Ttab, out double Tbeo)
        {
            bool flag = false;
            Ttab = 0;
            Tbeo = 0;

            if ((m_FDDWerte.m_Blk_xp.Count == 2) && (m_FDDWerte.m_Blk_s.Count == 2) && (m_FDDWerte.m_Blk_n.Count == 2))
            {
                flag = TTest(m_FDDWerte.m_Blk_xp[0], m_FDDWerte.m_Blk_xp[1], m_FDDWerte.m_Blk_s[0], m_FDDWerte.m_Blk_s[1],
                                                          m_FDDWerte.m_Blk_n[0], m_FDDWerte.m_Blk_n[1],
                                                          alpha, out Ttab, out Tbeo);
            }
            return flag;
        }

        public bool TTest(double xp1, double xp2, double s1, double s2, int n1, int n2, double alpha, out double Ttab, out double Tbeo)
        {
            bool flag = false;
            Ttab = 0;
            Tbeo = 0;

            double w1 = (1.0 - alpha / 100) / 2;

            // Pooled t statistic |xp1 - xp2| / sqrt(((n1 - 1) s1^2 + (n2 - 1) s2^2) / (n1 + n2 -
            // 2) * (n1 + n2) / (n1 n2)). Example: means 10 and 12 with s = 2 and n = 5 each give
            // pooled variance 4, factor 0.4 and Tbeo = 2 / sqrt(1.6) ≈ 1.58.
            Tbeo = Math.Abs(xp1 - xp2) / Math.Sqrt(((n1 - 1) * s1 * s1 + (n2 - 1) * s2 * s2) / (n1 + n2 - 2) * ((double)(n1 + n2) / (double)(n1 * n2)));
            Ttab = Math.Abs(StatistikEw.TQuant(n1 + n2 - 2, w1));

            // Here true means the means differ, the opposite sense from FTest, where true means
            // the variances are equal.
            if (Tbeo > Ttab)
                flag = true;

            if (m_bLogFile)
            {
                string s;
                WriteToLogFile("\r\n***************************************************************\r\n");
                WriteToLogFile("T-Test\r\n");
                s = string.Format("Tbeo       : {0:00000.00000}\r\n", Tbeo);
                WriteToLogFile(s);
                s = string.Format("Ttab       : {0:00000.00000}\r\n", Ttab);
                WriteToLogFile(s);
                if (!flag) 
                    WriteToLogFile("\r\nTbeo <= Ttab   :   Mittelwerte sind gleich\r\n");
                else
                    WriteToLogFile("\r\nTbeo >  Ttab   :   Mittelwerte nicht gleich\r\n");
            }
            
            return flag;
        }

        /// <summary>
        /// Copies the values and their original positions, then sorts both together ascending. The
        /// output arrays must be at least as long as VektorWerte.
        /// </summary>
        private void SortierenMitIndex(double[] VektorWerte, ref double[] VektorSortiert, ref int[] VektorIndex)
        {
            int anz = VektorWerte.Length;

            for (int iStart = 0; iStart < anz; ++iStart)
            {
                VektorSortiert[iStart] = VektorWerte[iStart];
                VektorIndex[iStart] = iStart;
            }

            Array.Sort(VektorSortiert, VektorIndex);
        }

        /// <summary>
        /// Chooses the grouping: manual bands when bManuell is set, otherwise a test cascade. With
        /// at least five values per block and normal blocks, a true Bartlett result leads to
        /// KruskalWallis and GamesHowell, a false one to UVA and Scheffe. Non-normal blocks go to
        /// KruskalWallis and then to Chi2 or TukeyKramer depending on Levene; smaller blocks use
        /// UVA and a band of twice SigmaDach.
        /// </summary>
        private void BuildGroups(bool bManuell, double xpp, double Bandweite)
        {
            int n = m_FDDWerte.m_Blk_xp.Count;
            // first clear m_FDDWerte.m_Colors 
            m_FDDWerte.m_Colors.Clear();
            // One black entry per block, so later code can index m_Colors by position.
            for (int i = 0; i < n; i++)
            {
                m_FDDWerte.m_Colors.Add(Color.Black);
            }

            if (bManuell)
            {
                SetGruppenManuell(xpp, Bandweite);
            }
            else
            {
                // Anzahl der Werte pro Block muesste bereits geprueft sein
                if (GruppenTest(5))
                {
                    if (AndersonDarling(0.99))
                    {
                        // sind die Bloecke normalverteilt, dann bei inhomogenen Varianzen GamesHowell,
                        // sonst UVA und Scheffe
			            if (Bartlett(0.99))
                        {
                            if (!KruskalWallis(0.95))
                            {
                                List<int> Blok_IDX = new List<int>();
                                if (GamesHowell(ref Blok_IDX))
                                    SetzeFarben(Blok_IDX);
                            }
				        }
                        else
                        {
                            if (!UVA(0.95))
                            {
                                List<int> Blok_IDX = new List<int>();
                                if (Scheffe(ref Blok_IDX, 0.95))
                                    SetzeFarben(Blok_IDX);
                            }
                        }
                    }
                    else
                    {
                        if (!KruskalWallis(0.95))
                        {
                            List<int> Blok_IDX = new List<int>();
                            if (!Levene(false, 0.99))
                            {
                                if (Chi2(ref Blok_IDX, 0.95))
                                    SetzeFarben(Blok_IDX);
                            }
                            else
                            {
                                if (TukeyKramer(ref Blok_IDX))
                                    SetzeFarben(Blok_IDX);
                            }
                        }
                    }
                }
                else
                {
                    if (!UVA(0.95))
                    {
                        // Bandweite=2xSigmaDach
                        List<int> Blok_IDX = new List<int>();
                        // SetzeFarben runs with whatever Blocks holds afterwards, and it sets
                        // Signifikant even when Blocks stays empty.
                        GruppenBildung_SBand(2 * m_statEwBlk.GetBlkStatistik().GetBlkSigmaDach(), ref Blok_IDX);
                        SetzeFarben(Blok_IDX);
                    }
                }
            }
        }

        /// <summary>
        /// Colors blocks by fixed bands of width s, aligned so that xpp lies in the middle of a
        /// band; a new color starts at each block whose mean reaches the next band edge.
        /// </summary>
        private void SetGruppenManuell(double xpp, double s)
        {
            int i, n;
            int k = 0;
            var farbe = GetColor(k);
            double untereGrenze = xpp - s / 2; // untere Grenze bestimmen

            n = m_FDDWerte.m_Blk_xp.Count;
			// No blocks, a color list of a different length, or a zero width leave all colors
			// black.
			if(n <= 0)
                return;


			if(n != m_FDDWerte.m_Colors.Count)
                return;

            if (s < double.Epsilon)
                return;

			// If the smallest mean lies below xpp - s / 2, the edge is lowered past it and then
			// raised by one band, which gives the first band edge above it.
			while(untereGrenze > m_FDDWerte.m_Blk_xp[0])
			{
                untereGrenze -= s;
            }
			untereGrenze += s;

            bool flag = false;
            for(i = 0; i < n; i++)
			{
				// Blocks below the current edge keep the current color. A block at or above it
				// raises the edge past its mean and takes the next color, one step per block even
				// if several bands were skipped. Example: xpp = 10, s = 4 and means 3, 5, 9, 13
				// give edge 4 and colors Green, Blue, Magenta, Cyan.
				if (m_FDDWerte.m_Blk_xp[i] < untereGrenze)
				{
                    m_FDDWerte.m_Colors[i] = farbe;
				}
				else
				{
                    flag = true;
					while (m_FDDWerte.m_Blk_xp[i] >= untereGrenze)
						untereGrenze = untereGrenze + s;
					k = k + 1;
                    farbe = GetColor(k);
                    m_FDDWerte.m_Colors[i] = farbe;
				}
			}
			if(!flag) // falls nur ein Gruppe vorhanden, dann alle schwarz !
			{
				for (i = 0; i < n; i++)
				{
                    m_FDDWerte.m_Colors[i] = Color.Black;
				}
			}
        }

        /// <summary>
        /// Maps an index to one of 14 colors by taking it modulo 14, so index 14 gives Green again.
        /// </summary>
        private Color GetColor(int i)
        {
            Color farbe = Color.Black;
            i %= 14;
            switch (i)
            {
                case 0: farbe = Color.Green; break;
                case 1: farbe = Color.Blue; break;
                case 2: farbe = Color.Magenta; break;
                case 3: farbe = Color.Cyan; break;
                case 4: farbe = Color.Yellow; break;
                case 5: farbe = Color.DarkGray; break;
                case 6: farbe = Color.DarkRed; break;
                case 7: farbe = Color.DarkBlue; break;
                case 8: farbe = Color.DarkGreen; break;
                case 9: farbe = Color.Orange; break;
                case 10: farbe = Color.LightPink; break;
                case 11: farbe = Color.LightBlue; break;
                case 12: farbe = Color.LightGreen; break;
                case 13: farbe = Color.LightYellow; break;
                case 14: farbe = Color.Orchid; break;
            }
            return farbe;
        }

        /// <summary>
        /// Blocks holds ascending end positions. Each range from the previous end + 1 to the next
        /// end gets color GetColor(n), and an end past the last block is cut to the last block.
        /// Example: [1, 3] colors positions 0 and 1 Green and positions 2 and 3 Blue.
        /// </summary>
        private void  SetzeFarben(List<int> Blocks)
        {
            // Bools ggf mit true vorbesetzen wegen KruskalWallis
            m_bSignifikant = true;

            // With one end or none there is only a single group, so the colors stay as set, though
            // Signifikant is already true.
            if (Blocks.Count <= 1)
                return;

            int m;
            int Blk_start = 0;

            for (int n=0; n < Blocks.Count; n++)
			{
                m = Blocks[n];
                Color col = GetColor(n);
				if(m >= 0)
				{
					if(m >= m_FDDWerte.m_Colors.Count)
					{
                        m = m_FDDWerte.m_Colors.Count - 1;
					}
					for (int i = Blk_start; i <= m; i++)
					{
                        m_FDDWerte.m_Colors[i] = col;
					}
					Blk_start = m + 1;
				}
			}
        }

        /// <summary>
        /// Erzeugt LogFile und gibt false zurueck falls etwas schief geht.
        /// Ist LogFile erzeugt worden so wird Return-Wert true.
        /// </summary>
        public bool CreateLogFile(string filename, bool bTest, bool bEw, bool bCrossTable)
        {
            // The flags are cleared first, so a failed creation leaves logging off.
            m_bLogFile = false;
            m_bLogFileEw = false;
            m_bCrossTable = false;

            if (bTest || bEw || bCrossTable)
            {
                try
                {
                    // An existing file is deleted and created anew. With all three flags false
                    // nothing is created and false is returned.
                    if (File.Exists(filename))
                        File.Delete(filename);

                    m_LogFile = File.CreateText(filename);
                    m_bLogFile = bTest;
                    m_bLogFileEw = bEw;
                    m_bCrossTable = bCrossTable;
                    // A tick is 100 ns, so dividing by 10000 gives milliseconds.
                    m_LogStartTime = DateTime.Now.Ticks / 10000;
                    WriteToLogFile("LogFile fuer FDD\r\n");
                    WriteToLogFile(DateTime.Now.ToString() + "\r\n");
                    return true;
                }
                catch (Exception ex)
                {
                    LogManager.TrackError(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Schliesst LogFile-Datei falls sie ueberhaupt geoeffnet wurde.
        /// </summary>
        public bool CloseLogFile()
        {
            // The end marker is written before m_bLogFile is cleared, so it appears only when some
            // logging flag was on. Setting m_LogFile to null stops all later writes; the method
            // always returns true.
            if (m_LogFile != null)
            {
                WriteToLogFile("\r\nLogFile - Ende\r\n");
                m_LogFile.Close();
                m_LogFile.Dispose();
                m_LogFile = null;
                m_bLogFile = false;
            }
            return true;
        }
        /// <summary>
        /// Writes only while a file is open and at least one flag is set, so the error messages of
        /// every test reach the file once any logging category is enabled.
        /// </summary>
        private void WriteToLogFile(string s)
        {
            if ((m_LogFile != null) && (m_bLogFile || m_bLogFileEw || m_bCrossTable))
                m_LogFile.Write(s);
        }
    }
}
