/*
 * Xamarin.Forms page whose content is defined in its paired XAML markup.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.DataManager.Views
{
	public partial class ApplicationListPage : ContentPage
	{
		public ApplicationListPage ()
		{
			// Builds the XAML-defined controls; named elements are null before this runs.
			InitializeComponent ();
		}
	}
}
