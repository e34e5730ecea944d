/*
 * Builds a resource dictionary whose entries come from its XAML markup when constructed.
 */
namespace Pelnenix.VelneVel.Core.Themes
{
	using Pelnenix.VelneVel.Core.Controls;
	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Xamarin.Forms.Xaml;

	public partial class CommonStyles : ResourceDictionary
	{
		public CommonStyles()
		{
			// Fills the dictionary; without this call it stays empty.
			InitializeComponent();
		}
	}
}
