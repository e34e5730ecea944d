/*
 * Two-way converter between a double and entry text that uses NaN to mean "no value", formatting
 * and parsing with the validator's fixed English culture so that the decimal separator is always a
 * period.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    [TypeConverter(typeof(double))]
    public class NaNDoubleToStringConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double d && !double.IsNaN(d))
            {
                return d.ToString( NumericalEntryValidator.DefaultCultureForDelimiterParsing );
            }
            // NaN, or input that is not a double, shows as an empty entry.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueAsString = value as string;
            
            // Blank, whitespace-only and unparsable text all become NaN; for example "" or "abc"
            // give NaN, while "1.5" gives 1.5.
            if (string.IsNullOrWhiteSpace(valueAsString))
            {
                return double.NaN;
            }

            if (double.TryParse(valueAsString, NumberStyles.Float, NumericalEntryValidator.DefaultCultureForDelimiterParsing, out double d))
            {
                return d;
            }

            return double.NaN;
        }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
