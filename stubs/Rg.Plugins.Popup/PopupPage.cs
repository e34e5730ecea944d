// Stands in for Rg.Plugins.Popup's PopupPage: a content page that the Prism stand-in pushes like any other page.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Rg.Plugins.Popup.Enums
{
    internal static class NamespacePlaceholder
    {
    }
}
