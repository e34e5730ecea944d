/*
 * Accumulates single values incrementally and derives mean, variance, standard deviation,
 * coefficient of variation, a t-based confidence half-width, min/max and counts outside tolerance
 * limits. Values can be added and removed. Sums are kept relative to the first value, and the
 * derived results are cached and only recomputed lazily after a change. The static part supplies
 * approximate quantile and distribution functions (normal, t, chi-square, F) plus size-dependent
 * factors by sample size, some from small tables and some from fitted formulas. StatistikBlk uses
 * an instance per block series and calls TQuant and FQuant from here.
 */
namespace Pelnenix.VelneVel.Tools.Contract.Statistics
{
    using System;

    public class StatistikEw
    {
        /// <summary>
        /// The first value added. All sums are taken relative to it, which keeps the squared terms
        /// small when values share a large offset.
        /// </summary>
        private double m_Erst = 0.0;
        private double m_Minimum = 0.0;
        private double m_Maximum = 0.0;
        private double m_SummeX = 0.0;
        private double m_SummeXX = 0.0;
        /// <summary>
        /// Sum of x² − first² over the later values; it is only read by GetMittelwert2.
        /// </summary>
        private double m_SummeXQ = 0.0;
        private long m_Anzahl = 0;
        private long m_AnzahlKleiner = 0;
        private long m_AnzahlGroesser = 0;
        /// <summary>
        /// Changes only through AddAusreisser and Init; AddMw and DeleteMw never touch it.
        /// </summary>
        private long m_AnzahlAusreisser = 0;
        private double m_UntereGrenze = 0.0;
        private double m_ObereGrenze = 0.0;
        private bool m_bTolFlg = false;
        /// <summary>
        /// Cached results, valid while m_bCalculated is true. The confidence half-width has its own
        /// flag because it is computed separately.
        /// </summary>
        private double m_Mittelwert = 0.0;
        private double m_Varianz = 0.0;
        private double m_StdAbw = 0.0;
        private double m_Varkoeff = 0.0;
        private bool m_bCalculated = false;
        private double m_Vertrauensbereich = 0.0;
        private bool m_bVBCalculated = false;
        /// <summary>
        /// Set to false when a value equal to the current extreme is deleted, since the extreme is
        /// then not recomputed.
        /// </summary>
        private bool m_bMaxOk = true;
        private bool m_bMinOk = true;

        /// <summary>
        /// The tolerance limits are cleared here and not in Init, so Init keeps limits that were
        /// set earlier.
        /// </summary>
        public StatistikEw()
        {
            Init();
            m_UntereGrenze = 0.0;
            m_ObereGrenze = 0.0;
            m_bTolFlg = false;
        }

        public void Init()
        {
            m_bMinOk = true;
            m_bMaxOk = true;
            m_Erst = 0.0;
            m_Minimum = double.NaN;
            m_Maximum = double.NaN;
            m_SummeX = 0.0;
            m_SummeXX = 0.0;
            m_SummeXQ = 0.0;
            m_Anzahl = 0;
            m_AnzahlKleiner = 0;
            m_AnzahlGroesser = 0;
            m_AnzahlAusreisser = 0;
            m_Mittelwert = double.NaN;
            m_StdAbw = double.NaN;
            m_Varianz = double.NaN;
            m_Varkoeff = double.NaN;
            m_bCalculated = false;
            m_Vertrauensbereich = double.NaN;
            m_bVBCalculated = false;
        }

        /// <summary>
        /// NaN values are ignored entirely. Any accepted value invalidates the cache so the next
        /// getter recomputes.
        /// </summary>
        public void AddMw(double Mw)
        {
            if (double.IsNaN(Mw))
            {
                return;
            }

            m_bCalculated = false;

            m_Anzahl += 1;
            // The first value becomes min, max and the shift origin. Its own shifted value is 0,
            // so the sums start at 0.
            if (m_Anzahl == 1)
            {
                m_bMinOk = true;
                m_bMaxOk = true;
                m_Minimum = Mw;
                m_Maximum = Mw;
                m_Erst = Mw;
                m_SummeX = 0.0;
                m_SummeXX = 0.0;
                m_SummeXQ = 0.0;
            }
            else
            {
                if (Mw < m_Minimum)
                {
                    m_Minimum = Mw;
                    m_bMinOk = true;
                }

                if (Mw > m_Maximum)
                {
                    m_Maximum = Mw;
                    m_bMaxOk = true;
                }

                // Example: values 10, 12, 14 give Erst = 10, SummeX = 2 + 4 = 6, SummeXX = 4 + 16
                // = 20.
                m_SummeX += Mw - m_Erst;
                m_SummeXX += (Mw - m_Erst) * (Mw - m_Erst);
                m_SummeXQ += (Mw * Mw) - (m_Erst * m_Erst);
            }

            // Only counted while limits are active. Because limits can only be set on an empty
            // statistic, these counts cover every value added since then.
            if (m_bTolFlg)
            {
                if (Mw < m_UntereGrenze)
                {
                    m_AnzahlKleiner += 1;
                }

                if (Mw > m_ObereGrenze)
                {
                    m_AnzahlGroesser += 1;
                }
            }
        }

        public void AddAusreisser()
        {
            m_AnzahlAusreisser += 1;
        }

        /// <summary>
        /// The sums reverse AddMw using the same shift origin, so removal is exact only for a value
        /// that was added earlier. Removing the only remaining value resets everything through
        /// Init.
        /// </summary>
        public void DeleteMw(double Mw)
        {
            if (double.IsNaN(Mw))
            {
                return;
            }

            m_bCalculated = false;
            if (m_Anzahl <= 1)
            {
                Init();
            }
            else
            {
                m_Anzahl -= 1;
                m_SummeX -= Mw - m_Erst;
                m_SummeXX -= (Mw - m_Erst) * (Mw - m_Erst);
                m_SummeXQ -= (Mw * Mw) - (m_Erst * m_Erst);
            }

            // After Init the counters are already 0, and this guard keeps them from going
            // negative.
            if (m_bTolFlg)
            {
                if (Mw < m_UntereGrenze && m_AnzahlKleiner > 0)
                {
                    m_AnzahlKleiner -= 1;
                }

                if (Mw > m_ObereGrenze && m_AnzahlGroesser > 0)
                {
                    m_AnzahlGroesser -= 1;
                }
            }

            // Min and max are not searched again; the flags tell callers the stored extremes may
            // no longer be present.
            if (Mw == m_Minimum)
            {
                m_bMinOk = false;
            }

            if (Mw == m_Maximum)
            {
                m_bMaxOk = false;
            }
        }

        public long GetAnzahl()
        {
            return m_Anzahl;
        }

        /// <summary>
        /// Ignored once any value has been added, so tolerance counts never mix values checked
        /// against different limits.
        /// </summary>
        public void SetTolGrenzen(double UntereGrenze, double ObereGrenze)
        {
            if (m_Anzahl == 0)
            {
                m_UntereGrenze = UntereGrenze;
                m_ObereGrenze = ObereGrenze;
                m_bTolFlg = true;
            }
        }

        public void GetTolGrenzen(out double UntereGrenze, out double ObereGrenze)
        {
            UntereGrenze = m_UntereGrenze;
            ObereGrenze = m_ObereGrenze;
        }

        public void Calc()
        {
            if (m_Anzahl == 0)
            {
                m_Mittelwert = double.NaN;
                m_Varianz = double.NaN;
                m_StdAbw = double.NaN;
                m_Varkoeff = double.NaN;
                m_Vertrauensbereich = double.NaN;
            }
            else
            {
                // Example with 10, 12, 14: mean = 6 / 3 + 10 = 12, then variance = (20 − 36 / 3) /
                // 2 = 4, standard deviation 2, coefficient ≈ 16.67 %.
                m_Mittelwert = m_SummeX / m_Anzahl + m_Erst;

                if (m_Anzahl == 1)
                {
                    m_Varianz = 0.0;
                }
                else
                {
                    var tmp = m_SummeXX - (m_SummeX * m_SummeX / m_Anzahl);
                    m_Varianz = tmp / (m_Anzahl - 1);
                }

                // Rounding can leave a tiny negative variance, and it is mapped to 0 instead of
                // taking a square root of it.
                if (m_Varianz <= 0.0)
                {
                    m_StdAbw = 0.0;
                }
                else
                {
                    m_StdAbw = Math.Sqrt(m_Varianz);
                }

                // A mean near zero gives a coefficient of 0 instead of dividing by it.
                if (Math.Abs(m_Mittelwert) > float.Epsilon)
                {
                    m_Varkoeff = Math.Abs(m_StdAbw / m_Mittelwert * 100.0);
                }
                else
                {
                    m_Varkoeff = 0.0;
                }
            }

            // Resetting the confidence flag makes GetVertrauensbereich recompute after any new
            // mean or standard deviation.
            m_bCalculated = true;
            m_bVBCalculated = false;
        }

        public double GetMittelwert()
        {
            if (!m_bCalculated)
            {
                Calc();
            }

            return m_Mittelwert;
        }

        public double GetVarianz()
        {
            if (!m_bCalculated)
            {
                Calc();
            }

            return m_Varianz;
        }

        public double GetStdAbw()
        {
            if (!m_bCalculated)
            {
                Calc();
            }

            return m_StdAbw;
        }

        public double GetVarkoeff()
        {
            if (!m_bCalculated)
            {
                Calc();
            }

            return m_Varkoeff;
        }

        public double GetVertrauensbereich()
        {
            if (m_Anzahl < 1)
            {
                return double.NaN;
            }

            if (!m_bCalculated)
            {
                Calc();
            }

            if (!m_bVBCalculated)
            {
                // t quantile with n−1 degrees of freedom times s over sqrt(n). With one value,
                // TQuant(0, …) returns 0, so the half-width is 0.
                m_Vertrauensbereich = TQuant(m_Anzahl - 1, 0.975) * m_StdAbw / Math.Sqrt(m_Anzahl);
                m_bVBCalculated = true;
            }

            return m_Vertrauensbereich;
        }

        /// <summary>
        /// Adding Erst² back to the mean of the shifted squares gives the mean of x², so this
        /// returns the root mean square. Example: values 3, 4 give sqrt(9 + 7 / 2) = sqrt(12.5) ≈
        /// 3.536.
        /// </summary>
        [Obsolete("Sinnlose Funktion, wird sie wirklich benoetigt?")]
        public double GetMittelwert2()
        {
            if (m_Anzahl < 1)
            {
                return 0.0;
            }

            double tmp = (m_Erst * m_Erst) + (m_SummeXQ / m_Anzahl);
            if (tmp > 0)
            {
                return Math.Sqrt(tmp);
            }

            return 0.0;
        }

        public bool IsMaxOk()
        {
            return m_bMaxOk;
        }

        public bool IsMinOk()
        {
            return m_bMinOk;
        }


        /// <summary>
        /// Lets a caller store a recomputed extreme after a deletion, and marks it valid again.
        /// </summary>
        public void SetMax(double max)
        {
            m_Maximum = max;
            m_bMaxOk = true;
        }


        public void SetMin(double min)
        {
            m_Minimum = min;
            m_bMinOk = true;
        }


        public long GetAnzahlGroesser()
        {
            return m_AnzahlGroesser;
        }

        public long GetAnzahlAusreisser()
        {
            return m_AnzahlAusreisser;
        }

        public long GetAnzahlKleiner()
        {
            return m_AnzahlKleiner;
        }

        public double GetMax()
        {
            return m_Maximum;
        }

        public double GetMin()
        {
            return m_Minimum;
        }

        /// <summary>
        /// NaN on an empty statistic, because Init sets both extremes to NaN.
        /// </summary>
        public double GetRange()
        {
            return m_Maximum - m_Minimum;
        }

        public bool GetbTolGrenzen()
        {
            return m_bTolFlg;
        }

        /// <summary>
        /// Stops further counting but keeps the counts and limits collected so far.
        /// </summary>
        public void ResetTolGrenzen()
        {
            m_bTolFlg = false;
        }

        public bool GrubbsTest()
        {
            return GrubbsTest(GetStdAbw());
        }

        /// <summary>
        /// With a stale min or max it returns true without running the test, since the extremes
        /// might not belong to the data.
        /// </summary>
        public bool GrubbsTest(double s)
        {
            if (!this.IsMaxOk() || !this.IsMinOk())
            {
                return true;
            }

            return StatistikTests.GrubbsTest(GetMittelwert(), s, GetMin(), GetMax(), (int)GetAnzahl());
        }


        /*
         Quantilsfunktion der t-Verteilung
         */

        /// <summary>
        /// Quantilsfunktion t-Verteilung
        /// </summary>
        /// <param name="f">Freiheitsgrade</param>
        /// <param name="q">Quantil (0, 1)</param>
        /// <returns></returns>
        public static double TQuant(long f, double q)
        {
            // Degrees of freedom below 1 or q outside [0, 1] yield 0.
            if (q < 0.0 || q > 1.0 || f < 1)
            {
                return 0.0;
            }

            double xx, xx2, xx3, xx4, t4, t3, t2, t1, t0, t;
            var xxx = q;
            // Works on the upper half and restores the sign at the end, using the symmetry of the
            // t distribution.
            if (q < 0.5)
            {
                q = 1.0 - q;
            }

            var z = NormQuant(q);
            // Above 200 degrees of freedom the normal quantile is returned unchanged.
            if (f > 200)
            {
                return z;
            }

            // Series in 1/f around the normal quantile z. The leading term 92160·f⁴·z divided by
            // 92160·f⁴ is z, and the other terms shrink as f grows.
            xx = f;
            xx2 = xx * xx;
            xx3 = xx2 * xx;
            xx4 = xx3 * xx;
            t4 = (92160.0 * xx4) + (23040.0 * xx3) + (2880.0 * xx2) - (3600.0 * xx) - 945.0;
            t3 = (23040.0 * xx3) + (15360.0 * xx2) + (4080.0 * xx) - 1920.0;
            t2 = (4800.0 * xx2) + (4560.0 * xx) + 1482.0;
            t1 = (720.0 * xx) + 779.0;
            t0 = 79.0;
            var z2 = z * z;
            t = (((((((((t0 * z2) + t1) * z2) + t2) * z2) + t3) * z2) + t4) * z);

            if (xxx < 0.5)
            {
                return -t / (92160.0 * xx4);
            }

            return t / (92160.0 * xx4);
        }

        /// <summary>
        /// Quantilsfunktion Standardnormalverteilung auf Intervall (0, 1)
        /// </summary>
        /// <param name="q">Quantil (0, 1)</param>
        /// <returns></returns>
        public static double NormQuant(double q)
        {
            // Arguments outside [0, 1] yield 0. The lower half is computed from the upper one by
            // negation.
            if (q < 0.0 || q > 1.0)
            {
                return 0.0;
            }

            int inv;
            double w, z, n, d;
            if (q < 0.5)
            {
                inv = 1;
                w = Math.Sqrt(-2.0 * Math.Log(q));
            }
            else
            {
                inv = 0;
                w = Math.Sqrt(-2.0 * Math.Log(1.0 - q));
            }

            // Rational correction of w = sqrt(−2·ln(tail)). Example: q = 0.975 gives w ≈ 2.7162,
            // n/d ≈ 0.7558, z ≈ 1.9604.
            n = 2.515517 + (w * (0.802853 + (0.010328 * w)));
            d = 1.0 + (w * (1.432788 + (w * (0.189269 + (w * 0.001308)))));
            z = w - (n / d);

            if (inv == 0)
            {
                return z;
            }

            return -z;
        }

        /*
         Quantilsfunktion der Chi-Quadrat - Verteilung
         f ==> Anzahl der Freiheitsgrade
         */

        /// <summary>
        ///Quantilsfunktion der Chi-Quadrat - Verteilung
        /// </summary>
        /// <param name="f">Anzahl der Freiheitsgrade</param>
        /// <param name="x">Quantil (0, 1)</param>
        /// <returns>Quantilswert</returns>
        public static double ChiQuant(long f, double x)
        {
            // Cube of a normal-based expression: f·(1 − 2/(9f) + z·sqrt(2/(9f)))³, where z is the
            // normal quantile of x.
            var wert = NormQuant(x);
            var x1 = 2.0 / (9.0 * f);
            var x2 = 1.0 - x1 + (wert * Math.Sqrt(x1));
            x2 = f * x2 * x2 * x2;
            return x2;
        }

        /*
        Quantilsfunktion der F-Verteilung
        f1 == Zaehlerfreiheitsgrad
        f2 == Nennenrfreiheitsgrad
        x  == Quantil

        Rueckgabe 0, wenn nicht berechenbar
        */

        /// <summary>
        /// Quantilsfunktion der F-Verteilung
        /// </summary>
        /// <param name="f1">Zaehlerfreiheitsgrad</param>
        /// <param name="f2">Nennenrfreiheitsgrad</param>
        /// <param name="x">Quantil</param>
        /// <returns>0, wenn nicht berechenbar</returns>
        public static double FQuant(long f1, long f2, double x)
        {
            // Non-positive degrees of freedom or a quantile ≤ 0 yield 0. Quantiles above 1 are
            // clamped to 1.
            if (f1 <= 0 || f2 <= 0 || x <= 0.0)
            {
                return 0.0;
            }

            if (x > 1.0)
            {
                x = 1.0;
            }

            double z, z1;
            // For a lower quantile it computes the upper quantile 1−x with the degrees of freedom
            // swapped and takes the reciprocal at the end.
            if (x < 0.5)
            {
                z1 = 1.0 - x;
                var pp = f1;
                f1 = f2;
                f2 = pp;
            }
            else
            {
                z1 = x;
            }

            var v = NormQuant(z1);
            var vz = 9 * f1;
            var nz = 9 * f2;
            // Takes the root of a quadratic in y, based on cube roots of the two chi-square parts,
            // and returns y³ as the F value.
            var a2 = (2.0 * v * v / nz) - ((1.0 - (2.0 / nz)) * (1.0 - (2.0 / nz)));
            var b = 2.0 * (1.0 - (2.0 / vz)) * (1.0 - (2.0 / nz));
            var a1 = (2.0 * v * v / vz) - ((1.0 - (2.0 / vz)) * (1.0 - (2.0 / vz)));
            var a = (b * b) - (4.0 * a2 * a1);

            // A negative discriminant is clamped to 0 so Math.Sqrt does not return NaN.
            if (a < 0.0)
            {
                a = 0.0;
            }

            var y = (-b - Math.Sqrt(a)) / (2.0 * a2);
            z = y * y * y;
            // z1 differs from x only when the swap branch ran, and a zero result is not inverted.
            if (z1 != x && Math.Abs(z) > double.Epsilon)
            {
                z = 1.0 / z;
            }

            return z;
        }

        /*
         Funktion:      NormVertFunk()

         Parameter:     double -> Wert der berechnet werden soll
         Rueckg. Wert:  double -> Ergebnis der Normalverteilung
        */

        public static double NormVertFunk(double z)
        {
            int sig;

            var p = 0.2316419;
            var b1 = 0.31938153;
            var b2 = -0.356563782;
            var b3 = 1.781477937;
            var b4 = -1.821255978;
            var b5 = 1.330274429;
            var a = 2.5066283;

            // Computes the upper-half value for |z| and returns its complement for negative z.
            if (z < 0.0)
            {
                sig = 1;
                z = -z;
            }
            else
            {
                sig = 0;
            }

            // T1 is the normal density at z. The fifth-degree polynomial in t1 gives the upper
            // tail, which is subtracted from 1.
            var t1 = 1.0 / (1.0 + (p * z));
            var T1 = Math.Exp(-0.5 * z * z) / a;
            var z2 = t1 * (b1 + (t1 * (b2 + (t1 * (b3 + (t1 * (b4 + (t1 * b5))))))));
            z2 = 1.0 - (T1 * z2);

            if (sig == 0)
            {
                return z2;
            }

            return 1.0 - z2;
        }

        /// <summary>
        /// Get_B4
        /// </summary>
        /// <param name="NGr">Integer</param>
        /// <returns>Double</returns>
        public static double Get_B4(int NGr)
        {
            // Built from c4 as 1 + 3·sqrt(1 − c4²)/c4, with 1 as the fallback when c4 is 0 or c4²
            // exceeds 1.
            var x = Get_C4(NGr);
            var p = 1.0 - (x * x);
            double b4 = 1;

            if (x != 0.0 && p >= 0)
            {
                b4 = 1.0 + (3.0 * Math.Sqrt(p) / x);
            }

            return b4;
        }

        public static double Get_C4(int n)
        {
            double c4 = 1;

            // Returns 1 for n ≤ 0. The float literals make the series evaluate in single precision
            // before it is widened to double.
            if (n > 0)
            {
                var nn = n * n;
                var nnn = nn * n;
                c4 = 1.0f - (0.2505731620f / n) - (0.2058080968f / nn) - (0.2027293737f / nnn);
            }

            return c4;
        }

        public static double Get_d2(int NGr)
        {
            if (NGr <= 0)
            {
                return 0.0;
            }

            // Exponential of a fit in 1/n and ln n, with 0 for sizes ≤ 0.
            var log_NGr = Math.Log(NGr);
            var NGr_invers = 1.0 / NGr;
            return Math.Exp((0.8057635576 + (-1.4966363942 * NGr_invers)) + (-1.4420343383 * NGr_invers * NGr_invers * NGr_invers * NGr_invers) + (0.2283736343 * log_NGr) + (-0.01083246396 * log_NGr * log_NGr));
        }

        /// <summary>
        /// Get_D3
        /// </summary>
        /// <param name="NGr">integer</param>
        /// <returns>double</returns>
        public static double Get_D3(int NGr)
        {
            // Fit in 1/ln(n). For n = 1, ln n = 0 and the result is 0. The cast rounds the result
            // to single precision.
            var log_NGr = Math.Log(NGr);
            double d3 = 0;

            if (Math.Abs(log_NGr) > double.Epsilon)
            {
                d3 = (float)(1.1038 - (2.181 / log_NGr) + (0.3519 / (log_NGr * log_NGr)));
            }

            return d3;
        }

        /// <summary>
        /// Get_D4
        /// </summary>
        /// <param name="NGr">integer</param>
        /// <returns>double</returns>
        public static double Get_D4(int NGr)
        {
            // Same form as Get_D3 with other coefficients: 0 for n = 1 and single-precision
            // rounding.
            var log_NGr = Math.Log(NGr);
            double d4 = 0;

            if (Math.Abs(log_NGr) > double.Epsilon)
            {
                d4 = (float)(0.8935 + (0.202 / log_NGr) - (0.3864 / (log_NGr * log_NGr)));
            }

            return d4;
        }

        public static double Get_Gamma(int NGr)
        {
            // Sizes 2 to 5 use fixed values, and other positive sizes use an exponential of a
            // fifth-degree polynomial in ln(1/n).
            if (NGr <= 0)
            {
                return 0.0;
            }

            if (NGr == 2)
            {
                return 0.756;
            }

            if (NGr == 3)
            {
                return 0.525;
            }

            if (NGr == 4)
            {
                return 0.427;
            }

            if (NGr == 5)
            {
                return 0.371;
            }

            var lLogineng = Math.Log(1.0 / NGr);
            return Math.Exp(0.394053784 + (1.2137521451 * lLogineng) + (0.2843025535 * lLogineng * lLogineng) + (0.04662005493 * lLogineng * lLogineng * lLogineng) + (0.004351329115 * lLogineng * lLogineng * lLogineng * lLogineng) + (0.0001707780876 * lLogineng * lLogineng * lLogineng * lLogineng * lLogineng));
        }

        /// <summary>
        /// Beo Strich
        /// </summary>
        /// <param name="NGr">Integer</param>
        /// <returns>Double</returns>
        public static double GetBeoStrich(int NGr)
        {
            double[] BeoT2 =
            {
                0.0, 0.0, 2.807, 2.302, 2.069, 1.927, 1.83, 1.758, 1.702, 1.657, 1.619, 1.587,
                1.56, 1.536, 1.515, 1.496, 1.479, 1.463, 1.45, 1.437, 1.425
            };

            // Sizes 0 to 20 are read from the table, where entries 0 and 1 are 0.
            if (NGr >= 0 && NGr < BeoT2.Length)
            {
                return BeoT2[NGr];
            }

            // Above 20 it uses sqrt(chi-square 0.995 quantile / (n−1)). Negative sizes return 0.
            if (NGr > 20)
            {
                return Math.Sqrt(ChiQuant(NGr - 1, 0.995) / (NGr - 1));
            }

            return 0.0;
        }

        /// <summary>
        /// Beu Strich
        /// </summary>
        /// <param name="NGr">Integer</param>
        /// <returns>Double</returns>
        public static double GetBeuStrich(int NGr)
        {
            double[] BeuT2 =
            {
                0.0, 0.0, 0.006, 0.071, 0.155, 0.227, 0.287, 0.336, 0.376, 0.41, 0.439, 0.464,
                0.486, 0.506, 0.524, 0.539, 0.554, 0.567, 0.579, 0.59, 0.6
            };

            // Sizes 0 to 20 are read from the table.
            if (NGr >= 0 && NGr < BeuT2.Length)
            {
                return BeuT2[NGr];
            }

            // Other sizes use 1/sqrt of the 0.995 F quantile with 50000 and NGr degrees of
            // freedom. For a negative NGr, FQuant returns 0 and the result is positive infinity.
            var tmp = FQuant(50000, NGr, 0.995);
            tmp = Math.Sqrt(tmp);
            return 1.0 / tmp;
        }
    }
}
