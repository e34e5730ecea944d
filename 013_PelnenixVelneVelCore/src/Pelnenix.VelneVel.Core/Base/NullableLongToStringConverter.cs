/*
 * Two-way converter between a nullable long and text that treats periods as digit group separators
 * when converting back.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    public class NullableLongToStringConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long? nullableInt = value as long?;
            // Null, or input that is not a long, shows as an empty string.
            if (!nullableInt.HasValue || nullableInt != (value as long?)){
                return "";
            }

            return nullableInt.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string stringValue = value as string;
            if (string.IsNullOrEmpty(stringValue))
            {
                return null;
            }
            // Text that starts with digits followed by a period has every period removed, so
            // "1.234.567" gives 1234567 and "1.5" gives 15.
            if (Regex.IsMatch(stringValue, @"^(\d+[\.])+"))
            {
                stringValue = Regex.Replace(stringValue, @"\.", "");
            }
            // Unparsable text is returned unchanged rather than as null.
            return long.TryParse(stringValue, out long result) ? result : value;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
