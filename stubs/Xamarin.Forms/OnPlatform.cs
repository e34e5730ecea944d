// Stand-in for Xamarin.Forms.OnPlatform<T>/On (XAML), and the namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific (Page.UseSafeArea, used as a Setter property).
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    [ContentProperty("Platforms")]
    public sealed class OnPlatform<T> : Xaml.IMarkupExtension
    {
        public IList<On> Platforms { get; } = new List<On>();
        public T Default { get; set; }

        // The value for Device.RuntimePlatform, else Default.
        public object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Device.RuntimePlatform is fixed to Android in these stubs, so only On entries that
            // name Android are ever chosen.
            var on = Platforms.FirstOrDefault(p => p.Platform != null && p.Platform.Split(',').Any(n => n.Trim() == Device.RuntimePlatform));
            return on == null ? Default : ValueConverter.To(on.Value, typeof(T), out _);
        }
    }

    [ContentProperty("Value")]
    public sealed class On
    {
        public string Platform { get; set; }
        public object Value { get; set; }
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty =
            BindableProperty.Create("UseSafeArea", typeof(bool), typeof(Page), false);
    }
}
