/*
 * Shows the connect toolbar item only while its command can execute. It listens to the command's
 * CanExecuteChanged and adds or removes the item from the page's toolbar; on a binding-context
 * change the listener moves to the item's current command.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementPage : ContentPage
    {
	    /// <summary>
	    /// Holds the command whose CanExecuteChanged is subscribed, so the handler can be detached
	    /// later.
	    /// </summary>
	    private ICommand _currentConnectCommand;

	    public MeasurementPage()
        {
            InitializeComponent();

	        _currentConnectCommand = ConnectToolbarItem?.Command;
	        if (_currentConnectCommand!=null)
	        {
		        _currentConnectCommand.CanExecuteChanged += OnCanExecuteChangedOfConnect;

		        ShowConnect(_currentConnectCommand.CanExecute(null));
	        }
        }

	    private void OnCanExecuteChangedOfConnect(object sender, EventArgs eventArgs)
	    {
		    ShowConnect(_currentConnectCommand.CanExecute(null));
	    }

	    protected override void OnBindingContextChanged()
	    {
			base.OnBindingContextChanged();

			if (_currentConnectCommand!=null)
			{
				// Detaching from the previous command first keeps it from toggling the item after
				// rebinding.
				_currentConnectCommand.CanExecuteChanged -= OnCanExecuteChangedOfConnect;
			}

		    _currentConnectCommand = ConnectToolbarItem?.Command;
		    if (_currentConnectCommand != null)
		    {
			    _currentConnectCommand.CanExecuteChanged += OnCanExecuteChangedOfConnect;

			    ShowConnect(_currentConnectCommand.CanExecute(null));
			}
	    }

		private void ShowConnect(bool show)
		{
			if (show)
			{
				// The check stops repeated true notifications from adding the item twice.
				if (!ToolbarItems.Contains(ConnectToolbarItem))
				{
					ToolbarItems.Add(ConnectToolbarItem);
				}

			}
			else
			{
				ToolbarItems.Remove(ConnectToolbarItem);
			}
		}
	}
}
