namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    using Properties;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Rg.Plugins.Popup.Pages;


    /// <summary>
    /// Page for enter a name for the exported file.
    /// </summary>
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ExportFileNamePage : PopupPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportFileNamePage"/> class.
        /// </summary>
        public ExportFileNamePage()
        {
            this.InitializeComponent();
            // Focus is requested once the page appears rather than here, where the entry exists
            // but is not yet shown.
            this.Appearing += this.ExportFileNamePage_Appearing;
        }

        /// <summary>
        /// Executing when page is shown.
        /// </summary>
        /// <param name="sender">Reference to sender of event.</param>
        /// <param name="e">Arguments of event.</param>
        private void ExportFileNamePage_Appearing(object sender, System.EventArgs e)
        {
            this.SetFocusToExportFileNameEntry();
            // Unsubscribing limits the focus to the first appearance, so a later reappearance of
            // the same instance leaves focus alone.
            this.Appearing -= this.ExportFileNamePage_Appearing;
        }

        /// <summary>
        /// Set focus to entry of export file name.
        /// </summary>
        private void SetFocusToExportFileNameEntry()
        {
            this.EnterFileName.Focus();
        }
    }
}
