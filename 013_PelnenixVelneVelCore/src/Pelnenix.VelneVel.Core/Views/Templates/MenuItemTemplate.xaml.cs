/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
namespace Pelnenix.VelneVel.Core.Views.Templates
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MenuItemTemplate : global::Xamarin.Forms.ContentView
    {
		public MenuItemTemplate ()
		{
			// Builds the XAML-declared child views; named elements are unset until this returns.
			InitializeComponent ();
		}
    }
}
