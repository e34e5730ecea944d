/*
 * One-way XAML converter that picks one of two colors, passed in as the converter parameter,
 * depending on whether a product is calibrated.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    public class CalibrationOfProductToColorConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Input that is not a bool gives null; a null value throws at GetType.
            if (value.GetType() != typeof(bool))
            {
                return null;
            }
            bool isProductCalibrated = (bool)value;
            // The parameter must be a Color array with at least two entries: index 0 is used when
            // uncalibrated, index 1 when calibrated.
            Color[] paramArray = (Color[])parameter;
            return isProductCalibrated ? paramArray[1] : paramArray[0];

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
