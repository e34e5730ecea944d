/*
 * Popup page that focuses the user name entry the first time it appears, then stops listening so
 * later appearances leave focus alone.
 */
using System;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    public partial class ChangeUserPage : PopupPage
    {
        public ChangeUserPage()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, since the handler uses UserNameEntry, which
            // the XAML creates.
            Appearing +=ChangeUserPage_Appearing;
        }

        private void ChangeUserPage_Appearing(object sender, EventArgs e)
        {
            SetFocusToUserNameEntry();
            Appearing-= ChangeUserPage_Appearing;
        }
        private void SetFocusToUserNameEntry()
        {
            UserNameEntry.Focus();
        }

    }
}
