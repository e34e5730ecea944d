// Stand-in for Xamarin.Forms.Xaml.IMarkupExtension.
using System;

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }
}
