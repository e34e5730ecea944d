/*
 * Maps a reading value state to a display color, red for Error and white for every other state,
 * both as a XAML converter and as a static helper for code.
 */
using System;
using System.Globalization;
using Pelnenix.VelneVel.UIData.Measurements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Base
{
    [TypeConverter(typeof(ReadingValueState))]
    public class ReadingValueStateToColorConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {         
            // Input that is not a state, including null, gets the default color instead of
            // failing.
            if (value is ReadingValueState readingValueState)
            {
                switch (readingValueState)
                {
                    case ReadingValueState.Error:
                        return Color.Red;
                }
            }

            return DefaultColor;
        }

        /// <summary>
        /// Liefert die Anzeigefarbe eines Messwertes aufgrund seines Messwertzustandes.
        /// </summary>
        /// <param name="readingValueState">Der Messwertzustand eines Messwertes.</param>
        public static Color ActualReadingValueStateColor(ReadingValueState readingValueState)
        {
            // This mapping repeats the one in Convert, so a state that needs its own color must be
            // added to both switches.
            switch (readingValueState)
            {
                case ReadingValueState.Error:
                    return Color.Red;
            }

            return DefaultColor;
        }

        /// <summary>
        /// Expression-bodied, so every read returns Color.White; it is used for every state other
        /// than Error.
        /// </summary>
        public static Color DefaultColor => Color.White;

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
