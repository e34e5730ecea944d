/*
 * Turns doubles into display strings whose number of decimals depends on a DisplayPrecisions level
 * and on the value's size, and looks up localized text in the one embedded resource of this
 * assembly. Both methods are static, and the statistics code calls them to build its messages.
 */
using System;
using System.Globalization;
using System.Reflection;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.UiData
{
    public class DisplayFormatter
    {

	    public static string Format(double value, DisplayPrecisions precision)
	    {
		    if (double.IsNaN(value))
		    {
			    // NaN means a missing value, so it is shown as three dashes rather than as "NaN".
			    return "---";
		    }

		    var maxValue = 100000; // 5 Stellen

		    String format = null;

		    switch (precision)
		    {
			    case DisplayPrecisions.Low:

				    // Magnitudes above 100000 switch to exponential notation, so 250000 at Low
				    // gives "2.5E+005".
				    if (AbsValueGreaterAsMax(value, maxValue))
				    {
					    format = "E1";
				    }
				    else
				    {
					    // For example, 7.34 gives "7.3" and 42.6 gives "43", with the current
					    // culture's decimal separator.
					    format = value < 10 ? "F1" : "F0";
				    }
				    break;
			    case DisplayPrecisions.Medium:
				    if (AbsValueGreaterAsMax(value, maxValue))
				    {
					    format = "E2";
				    }
				    else if (value < 1)
				    {
					    format = "F2";
				    }
				    else
				    {
					    format = value < 100 ? "F1" : "F0";
				    }
				    break;
			    // High examples: 0.5 gives "0.500", 512.3 gives "512.30" and 5000 gives "5000.0".
			    case DisplayPrecisions.High:
				    if (AbsValueGreaterAsMax(value, maxValue))
				    {
					    format = "E3";
				    }
				    else if (value < 1)
				    {
					    format = "F3";
				    }
				    else if (value < 1000)
				    {
					    format = "F2";
				    }
				    else if (value < 10000)
				    {
					    format = "F1";
				    }
				    else
				    {
					    format = "F0";
				    }
				    break;
		    }
		    // A precision not handled by the switch leaves format null, and ToString then uses the
		    // general format.
		    return value.ToString(format);
	    }

	    private static bool AbsValueGreaterAsMax(double value, int maxValue)
	    {
		    return Math.Abs(value) > maxValue;
	    }

	    public static string GetTextFromResource(string key)
	    {
		    string text=null;

		    var formatter = new DisplayFormatter();
		    // The instance exists only to supply a Type, which resolves the assembly that contains
		    // this class.
		    var assembly = Assembly.GetAssembly(formatter.GetType());
		    var resources = assembly.GetManifestResourceNames();

		    // A lookup is made only when the assembly embeds exactly one resource. Otherwise the
		    // result is null, and it is also null when the key is missing or its value is not a
		    // string.
		    if (resources.Length == 1)
		    {
			    var rm = new System.Resources.ResourceManager(resources[0].Replace(".resources", string.Empty), assembly);
			    text = rm.GetObject(key, CultureInfo.CurrentUICulture) as String;
		    }

		    return text;
	    }
    }
}
