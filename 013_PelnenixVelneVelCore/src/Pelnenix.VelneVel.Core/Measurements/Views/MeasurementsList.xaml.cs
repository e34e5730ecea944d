/*
 * Scrolls the list to its last item once, and fades tapped items before selecting them. A timer
 * polls every 500 ms, switches to the main thread, and disposes itself once the list has a last
 * item.
 */
using System;
using System.Linq;
using System.Threading;

using Pelnenix.VelneVel.Tools.Impl.Converters;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable ArrangeThisQualifier
namespace Pelnenix.VelneVel.Core.Measurements.Views
{	
	public partial class MeasurementsList : ContentView
	{
		#region Fields
		
		
		private Timer _timer;
		#endregion
		
		public MeasurementsList ()
		{
			this.InitializeComponent ();
			// The ListView is passed as the timer state, so it arrives in ScrollToEnd as sender.
			_timer = new Timer(ScrollToEnd, ListView, TimeSpan.FromMilliseconds(500), TimeSpan.FromMilliseconds(500));

		}

		private void ScrollToEnd(object sender)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (sender is ListView lv && lv.ItemsSource != null)
				{
					var last = lv.ItemsSource.OfType<object>().LastOrDefault();
					if (last != null)
					{
						lv.ScrollTo(last, ScrollToPosition.MakeVisible, false);

						// Scrolling happens once; items added later don't trigger another scroll.
						_timer?.Dispose();
						_timer = null;
					}
				}
			});
		}

		private async void AnimateOnTapped(object sender, EventArgs e)
		{
			if (sender is View control)
			{
				await control.FadeTo(00.6, 100);
				await control.FadeTo(01.0, 100);
				// Selection only happens when the tapped view sits two levels below the ListView.
				if (control.Parent?.Parent is ListView lv)
				{
					lv.SelectedItem = control.BindingContext;
				}
			}
		}
	}
}
