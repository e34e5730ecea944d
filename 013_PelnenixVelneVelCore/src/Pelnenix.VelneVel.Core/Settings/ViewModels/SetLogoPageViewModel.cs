using System.IO;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Base;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels {
    public class SetLogoPageViewModel : ViewModelBaseNavigationAware {

        private INavigationService _navigationService;
        private IModalPageService _modalPageService;
        private IMessenger _messenger;

        public CameraButtonViewModel CameraViewModel
        {
            get => _cameraViewModel;
            set => SetProperty(ref _cameraViewModel, value);
        }

        private IHaveAPictureViewModel _ihpm;
        private CameraButtonViewModel _cameraViewModel;
        
        
        public SetLogoPageViewModel(INavigationService navigationService, IModalPageService modalPageService, IMessenger messenger) : base(navigationService)
        {
            _navigationService = navigationService;
            _modalPageService = modalPageService;
            _messenger = messenger;
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            var vm = GetObjectFromNavigationContext<IHaveAPictureViewModel>(parameters);
            
            if (vm != null) {
                _ihpm = vm;
                
                //A user might have already used the plus button to set the picture and then want to edit it further. That's why we check for a previously set picture below.
                if (CameraViewModel == null)
                {
                    CameraViewModel = new CameraButtonViewModel(_ihpm, _modalPageService, _navigationService, _messenger, true); // Logo is bigger so the Button is bigger.

                    var logoText = $"{Properties.Resources.logo}{System.Environment.NewLine}{string.Format(Properties.Resources.logo_max_pixel, 1300, 122)}";
                    CameraViewModel.TitleText = logoText;
                }

                if (_ihpm.Picture != null && _ihpm.Picture.Length != 0)
                {
                    CameraViewModel.PictureToDisplay = ImageSource.FromStream(() => new MemoryStream(_ihpm.Picture));
                }
            }

        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            //save picture in navigation parameters, so that we can directly set it when we navigate back from camera.
            if (_ihpm != null)
            {
                if (!CameraViewModel.ImageLoaded) { _ihpm.Picture = null; } //image was deleted or not loaded

                parameters.Add("pictureVM", _ihpm);
            }
            base.OnNavigatedFrom(parameters);
        }

    }
}
