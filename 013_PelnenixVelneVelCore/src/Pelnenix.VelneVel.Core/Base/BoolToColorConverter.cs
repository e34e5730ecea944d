/*
 * One-way XAML converter that turns a bool into a text color: true gives the application's
 * "FiTextColor" resource and false gives red.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    public class BoolToColorConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool, because a null or any other type makes the unboxing
            // cast throw.
            return (bool)value ? (Color)Application.Current.Resources["FiTextColor"] : Color.Red;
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
