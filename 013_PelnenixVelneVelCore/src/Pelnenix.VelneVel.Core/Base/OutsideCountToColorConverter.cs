/*
 * One-way converter that shows a count as red when it is positive and white otherwise, for both
 * int and long counts. It is its own markup extension, so XAML can use it inline without declaring
 * a resource.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    /// <summary>
    /// The attribute names int, but long values are handled as well.
    /// </summary>
    [TypeConverter(typeof(int))]
    public class OutsideCountToColorConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case int intValue:
                    return intValue > 0 ? Color.Red : Color.White;
                case long longValue:
                    return longValue > 0 ? Color.Red : Color.White;
                // Null, zero, negative and any other type all give white.
                default:
                    return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
