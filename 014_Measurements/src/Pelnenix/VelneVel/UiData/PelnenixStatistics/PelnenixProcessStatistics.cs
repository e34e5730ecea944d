/*
 * Checks a process described by standard deviation s, mean x, variation v in percent, and upper
 * and lower limits ogw and ugw, where NaN marks an input that was not given. The results go into a
 * result object as localized messages and per-input flags. DoMath runs its checks in a fixed order
 * and uses goodCalc so that only one outcome follows: a contradiction, a variation error, invalid
 * limits, DoA when both limits are given, DoB when v is known and nonzero, or a
 * not-enough-parameters message that clears every flag.
 */
using System;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.UiData.PelnenixStatistics
{
    public class PelnenixProcessStatistics
    {
        public static PelnenixProcessStatisticsResult DoMath(double s, double x, double v, double ogw, double ugw)
        {
            var goodCalc = false;
            var result = new PelnenixProcessStatisticsResult();

            // convert percent value to fraction
            if (!double.IsNaN(v))
                v /= 100.0;

            // sonderfall
            if (!double.IsNaN(s) && !double.IsNaN(x) && !double.IsNaN(v))
            {
                // The test allows a relative tolerance. For example, s=2, x=50 and v=4 give 0.04
                // on both sides and pass, but v=5 fails and marks s, x and v as invalid.
                if (!(Math.Abs(v - s / x) <= 1e-9 * Math.Abs(v)))
                {
                    result.XState = false;
                    result.SState = false;
                    result.VState = false;
                    result.AddMessage(DisplayFormatter.GetTextFromResource("statistics_act_s_x_v_contradiction"));
                    goodCalc = true;
                }
            }
            else if (double.IsNaN(v) && !double.IsNaN(s) && !double.IsNaN(x))
            {
                // Only s and x are given, so v is derived. For example, 2/50 gives 0.04, which is
                // reported as "4.0" percent.
                v = s / x;
                result.AddMessage(String.Format(DisplayFormatter.GetTextFromResource("statistics_act_variation_info"), DisplayFormatter.Format(v * 100.0, DisplayPrecisions.Medium)));
            }

            // variation must be less than 25%
            if (v >= 0.25 && !goodCalc)
            {
                // Here v is a fraction, so this catches 25 percent or more. A NaN v fails the
                // comparison and passes on.
                result.AddMessage(DisplayFormatter.GetTextFromResource("statistics_act_std_variation_error"));
                goodCalc = true;
            }

            if (!double.IsNaN(ogw) && !double.IsNaN(ugw) && !goodCalc)
            {
                // The lower limit must lie strictly below the upper limit.
                if (ogw< ugw || ogw == ugw)
                {
                    result.AddMessage(DisplayFormatter.GetTextFromResource("statistics_act_ugw_ogw_invalid"));
                    goodCalc = true;
                }

                if (!goodCalc)
                {
                    // v can still be NaN here when s or x is missing, and DoA then reports only
                    // the optimal process.
                    DoA(s,x,v,ogw,ugw, result);
                    goodCalc = true;
                }
            }

            if (!double.IsNaN(v) && v != 0.00 && !goodCalc)
            {
                // DoB is reached when the limits are incomplete but a nonzero variation is known.
                DoB(s, x, v, ogw, ugw, result);
                goodCalc = true;
            }

            if (!goodCalc)
            {
                result.XState = false;
                result.SState = false;
                result.VState = false;
                result.OGWState = false;
                result.UGWState = false;
                result.AddMessage(DisplayFormatter.GetTextFromResource("statistics_act_not_enough_parameter"));
            }

            return result;
        }

        private static PelnenixProcessStatisticsResult DoA(double s, double x, double v, double ogw, double ugw, PelnenixProcessStatisticsResult retval)
        {
            // termS is ln(ogw/ugw)/(2·sqrt(ln(1+v²))). For example, ogw=4, ugw=1 and v=0.1 give
            // about 1.386/0.1995, which is 6.95, and termF is then 2.32.
            double term1 = ogw / ugw;
            double term2 = Math.Sqrt(Math.Log(1.0 + v*v));
            double termS = 1.0/(2.0 * term2) * Math.Log(term1);
            double termF = termS / 3.0;
            double fp = Math.Exp(3.90012 + (-0.70573 * termS) + (-0.41946 * termS * termS));

            // The optimal process takes ln(ogw/ugw)/8 as its log-scale spread. For example, with
            // ogw=4 and ugw=1, termT is about 0.175, xo is 2·1.015, which is 2.03, and so is about
            // 0.355.
            double termS2 = Math.Log(term1) / 8.0;
            double termT = Math.Sqrt(Math.Exp(termS2 * termS2) - 1.0);
            double xo = Math.Sqrt(ogw*ugw) * Math.Sqrt(1.0 + termT*termT);
            double so = xo * termT;

            if (!double.IsNaN(v) && v != 0.0)
            {
                // This message appears only when the caller's variation is usable. The first
                // format argument is a line break.
                retval.AddMessage(
                    String.Format(DisplayFormatter.GetTextFromResource("statistics_act_your_process"), 
                                    "\n", 
                                    DisplayFormatter.Format(termF, DisplayPrecisions.Medium),
                                    DisplayFormatter.Format(fp, DisplayPrecisions.Medium)));
            }
            retval.AddMessage(
                String.Format(DisplayFormatter.GetTextFromResource("statistics_act_optimal_process"), 
                                DisplayFormatter.Format(so, DisplayPrecisions.Medium), 
                                DisplayFormatter.Format(xo, DisplayPrecisions.Medium)));

            return retval;
        }

        private static PelnenixProcessStatisticsResult DoB(double s, double x, double v, double ogw, double ugw, PelnenixProcessStatisticsResult retval)
        {
            bool goodMsg = false;
            // term2 is the ratio ogw/ugw that DoA's optimal relation requires for variation v. For
            // example, v=0.04 gives exp(8·0.03998), which is about 1.377.
            double term1 = Math.Sqrt(Math.Log(1.0 + v*v));
            double term2 = Math.Exp(8.0 * term1);
            double term3 = x / Math.Sqrt(1.0 + v*v);

            // With x known, the centre term3 comes from x, or from a given limit, and each missing
            // limit is placed sqrt(term2) away on a log scale. For example, x=50 and v=0.04 give
            // 42.58 and 58.62.
            if (!double.IsNaN(x))
            {
                if (!double.IsNaN(ugw))
                {
                    term3 = ugw * Math.Sqrt(term2);
                }
                else if (!double.IsNaN(ogw))
                {
                    term3 = ogw / Math.Sqrt(term2);
                }

                if (double.IsNaN(ogw))
                {
                    ogw = term3 * Math.Sqrt(term2);
                }
                if (double.IsNaN(ugw))
                {
                    ugw = term3 / Math.Sqrt(term2);
                }

                retval.AddMessage(String.Format(DisplayFormatter.GetTextFromResource("statistics_act_needed_lsl_and_usl"), DisplayFormatter.Format(ugw, DisplayPrecisions.Low), DisplayFormatter.Format(ogw, DisplayPrecisions.Low)));
                goodMsg = true;
            }

            // When no limit is available, the user is asked for one and both limit flags are
            // cleared.
            if ((double.IsNaN(ugw) && double.IsNaN(ogw)) || (ugw == 0.0 && ogw == 0.0 ) && !goodMsg)
            {
                retval.AddMessage(DisplayFormatter.GetTextFromResource("statistics_act_give_lsl_or_usl"));
                retval.UGWState = false;
                retval.OGWState = false;
                goodMsg = true;
            }

            if (double.IsNaN(ugw) || ugw == 0.0)
            {
                if (!goodMsg)
                {
                    // Only ogw is known, so ugw is its quotient. For example, ogw=10 gives
                    // 10/1.377, which is 7.26.
                    ugw = ogw / term2;
                    retval.AddMessage(String.Format(DisplayFormatter.GetTextFromResource("statistics_act_needed_lsl"), DisplayFormatter.Format(ugw, DisplayPrecisions.Low), DisplayFormatter.Format(ogw, DisplayPrecisions.Low)));
                }
            }
            else
            {
                if (!goodMsg)
                {
                    // Only ugw is known, so, for example, ugw=7 gives ogw=9.64.
                    ogw = ugw * term2;
                    retval.AddMessage(String.Format(DisplayFormatter.GetTextFromResource("statistics_act_needed_usl"), DisplayFormatter.Format(ogw, DisplayPrecisions.Low), DisplayFormatter.Format(ugw, DisplayPrecisions.Low)));
                }
            }

            return retval;
        }
    }
}
