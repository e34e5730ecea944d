/*
 * Hosts an image editor whose save event hands the edited image to the bound view model as a
 * MemoryStream. It then runs the view model's save command, cancels the editor's own save and pops
 * the page.
 */
using System.ComponentModel;
using System.IO;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Syncfusion.SfImageEditor.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageEditPage : ContentPage
    {
        public ImageEditPage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            Content = null;
            base.OnDisappearing();
        }

        private void ImgEditor_ImageSaving(object sender, ImageSavingEventArgs args)
        {
            // BindingContext must be an ImageEditPageViewModel; otherwise vm is null and the
            // assignments below throw.
            ImageEditPageViewModel vm = BindingContext as ImageEditPageViewModel;
            
            // hand the edited image to the view model as a memory stream
            if (args.Stream is MemoryStream)
            {
                vm.MemoryStream = (MemoryStream) args.Stream;
            }
            else
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    args.Stream.CopyTo(memory);
                    vm.MemoryStream = memory;
                }
            }

            // This runs after MemoryStream is set, so the command sees the edited image. Setting
            // Cancel afterward stops the editor's own save.
            vm.SaveCommand.Execute(null);
            ((CancelEventArgs) args).Cancel = true;
            imgEditor.Navigation.PopAsync();
        }

    }

}
