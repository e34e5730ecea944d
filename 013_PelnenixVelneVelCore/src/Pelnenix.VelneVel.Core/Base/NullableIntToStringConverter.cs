/*
 * Two-way converter between a nullable int and entry text that keeps the text to at most ten
 * characters.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    [TypeConverter(typeof(int?))]

    public class NullableIntToStringConverter : IValueConverter, IMarkupExtension
    {
        private const int MaxLenght = 10;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int? nullableInt = value as int?;
            if (!nullableInt.HasValue)
            {
                return null;
            }
            // Only a negative ten-digit int exceeds ten characters; for example -2147483648 has
            // eleven, so it is cut to "-214748364" and parsed again.
            if (nullableInt.ToString().Length > MaxLenght && int.TryParse(nullableInt.ToString().Remove(MaxLenght), out var intValue))
            {
                return intValue.ToString();
            }

            return nullableInt.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string stringValue = value.ToString();
            // Text longer than ten characters comes back as a truncated string and is not parsed,
            // so "12345678901" gives "1234567890". Shorter text is parsed to an int, and
            // unparsable text is returned as it was. A null value throws at ToString.
            if (stringValue.Length > MaxLenght)
            {
                return stringValue.Remove(MaxLenght);
            }
            else if (int.TryParse(stringValue, out int intValue))
            {
                return intValue;
            }

            return value;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
