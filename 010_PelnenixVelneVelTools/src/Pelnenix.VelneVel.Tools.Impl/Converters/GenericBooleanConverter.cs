using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Tools.Impl.Converters
{
    /// <summary>
    /// Generic converter that converts <see cref="Boolean"/> <see cref="Object"/>.
    /// </summary>
    /// <typeparam name="T">Type that will be assigned to <see cref="Boolean"/> type.</typeparam>
    public class GenericBooleanConverter<T> : IValueConverter
    {
        /// <summary>
        /// Initial value of <see cref="GenericBooleanConverter{T}"/> class.
        /// </summary>
        /// <param name="trueValue"><typeparamref name="T"/> that will be assigned to <see cref="Boolean"/> that is <c>true</c>.</param>
        /// <param name="falseValue"><typeparamref name="T"/> that will be assigned to <see cref="Boolean"/> that is <c>false</c>.</param>
        public GenericBooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        /// <summary>
        /// Value that will be assigned to <see cref="Boolean"/> that is <c>true</c>.
        /// </summary>
        public T True { get; set; }

        /// <summary>
        /// Value that will be assigned to <see cref="Boolean"/> that is <c>false</c>.
        /// </summary>
        public T False { get; set; }

        /// <summary>
        /// Converts <see cref="Boolean"/> to <typeparamref name="T"/>.
        /// </summary>
        /// <param name="value"><see cref="Boolean"/> that will be converted to <typeparamref name="T"/>.</param>
        /// <param name="targetType">The <see cref="Type"/> that indicates which type is desired as an output.</param>
        /// <param name="parameter">Optional parameter.</param>
        /// <param name="culture">Culture to be used.</param>
        /// <returns>Returns <see cref="True"/> or <see cref="False"/> depending of <see cref="Boolean"/>.</returns>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null, stays false, so such values map to
            // False instead of throwing.
            bool boolValue = false;
            if (value is bool @boolValue1)
            {
                boolValue = @boolValue1;
            }
            else if (value is bool?)
            {
                boolValue = ((bool?)value).GetValueOrDefault();
            }

            // For InverseBooleanConverter, True is false and False is true, so an input of true
            // gives false.
            return boolValue ? True : False;
        }

        /// <summary>
        /// Converts <typeparamref name="T"/> back to <see cref="Boolean"/>.
        /// </summary>
        /// <param name="value"><typeparamref name="T"/> that will be converted back to <see cref="Boolean"/>.</param>
        /// <param name="targetType">The <see cref="Type"/> that indicates which type is desired as an output.</param>
        /// <param name="parameter">Optional parameter.</param>
        /// <param name="culture">Culture to be used.</param>
        /// <returns>Returns <c>true</c> if <typeparamref name="T"/> is equal to <see cref="True"/>; otherwise <c>false</c>.</returns>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and values of other types give false, as does any T not equal to True.
            // EqualityComparer<T>.Default decides equality, so T's own Equals applies. If True and
            // False are equal, either one converts back to true.
            return value is T t && EqualityComparer<T>.Default.Equals(t, True);
        }
    }
}
