using System;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Tools.Impl.Converters
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    public sealed class InverseBooleanConverterExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each XAML use gets a new converter, so no instance is shared between bindings.
            return new InverseBooleanConverter();
        }
    }
}
