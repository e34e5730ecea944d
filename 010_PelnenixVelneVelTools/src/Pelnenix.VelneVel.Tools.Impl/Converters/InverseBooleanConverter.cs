using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Tools.Impl.Converters
{
    /// <summary>
    /// Converter that inverts <see cref="System.Boolean"/> <see cref="System.Object"/>.
    /// </summary>
    public class InverseBooleanConverter : GenericBooleanConverter<bool>
    {
        /// <summary>
        /// Instantiate new object of <see cref="InverseBooleanConverter"/>
        /// </summary>
        public InverseBooleanConverter()
            : base(false, true)
        {
        }
    }
}
