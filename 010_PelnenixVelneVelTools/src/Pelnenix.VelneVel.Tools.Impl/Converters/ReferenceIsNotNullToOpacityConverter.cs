/*
 * Maps a bound reference to an opacity of 0 when it is null and 1 otherwise, and returns itself as
 * its own markup extension so XAML can use it inline.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Tools.Impl.Converters
{
    public class ReferenceIsNotNullToOpacityConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result is a boxed int, and any non-null value, including false or 0, gives 1.
            return (value == null) ? 0 : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
