/*
 * Two-way converter for a block size entry that caps values at 999 in both directions and maps
 * null to empty text and back.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    [TypeConverter(typeof(int?))]

    public class NullableIntToStringBlockSize : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int? nullableInt = value as int?;
            if (!nullableInt.HasValue)
            {
                return null;
            }
            // Only the upper bound is capped: 1500 shows as "999", while negative numbers pass
            // through unchanged.
            if (nullableInt > 999 )
            {
                return "999";
            }
            return nullableInt.ToString();

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text that is not an int, including empty text, gives null; "1200" gives 999.
            if (int.TryParse(value as string, out int intValue))
            {
                if (intValue > 999)
                {
                    return 999;
                }
                return intValue;
            }
            return null;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
