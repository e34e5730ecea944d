/*
 * Lets the user set, replace, edit or clear the picture held by an IHaveAPictureViewModel, and
 * keeps a displayable ImageSource in step with that byte array. Taking a picture offers camera or
 * gallery, or goes straight to the gallery for a logo, then stores the returned bytes in both
 * places. Editing navigates to ImageEditPage with the current bytes as a stream. The edited result
 * comes back through an ImageEditedMessage that overwrites both copies. Setting PictureToDisplay
 * sets ImageLoaded, which in turn sets ShowEditBtn.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Pelnenix.VelneVel.Core.Infrastructure;
    using Pelnenix.VelneVel.Core.Properties;
    using Pelnenix.VelneVel.Tools.Contract;
    using Pelnenix.VelneVel.Tools.Contract.Logging;
    using Pelnenix.VelneVel.UIData.Base;
    using global::DeviceCommunication.Contract.Messages;
    using Prism.Commands;
    using Prism.Navigation;
    using Xamarin.Forms;

    public class CameraButtonViewModel : Base.Prism.ViewModelBase
    {
        private readonly Pelnenix.VelneVel.UIData.Base.IHaveAPictureViewModel _haveAPictureViewModel;
        private readonly IModalPageService _modalPageService;
        /// <summary>
        /// Static, so one subscription is shared by every instance. Constructing a new instance
        /// unsubscribes the previous instance's handler, so only the most recently constructed
        /// instance receives edit results.
        /// </summary>
        private static ISubscription<ImageEditedMessage> _imageEditedSubscription;
        private bool _imageLoaded;
        private bool _isImageLogo;
        private INavigationService _navigationService;
        private bool _showEditBtn;
        private string _titleText;
        private ICommand _deletecommand;
        private ICommand _editImagecommand;
        private ICommand command;
        private ImageSource pictureToDisplay;
        private IMessenger _messenger;

        public CameraButtonViewModel(IHaveAPictureViewModel haveAPictureViewModel,
            IModalPageService modalPageService, INavigationService navigationService, IMessenger messenger, bool isImageLogo = false)
        {
            _navigationService = navigationService;
            _haveAPictureViewModel = haveAPictureViewModel;
            _modalPageService = modalPageService;
            _messenger = messenger;
            _isImageLogo = isImageLogo;

            Command = new DelegateCommand(TakePicture);

            // Clears both the shown image and the stored bytes. Setting PictureToDisplay to null
            // also turns ImageLoaded and ShowEditBtn false.
            DeleteCommand = new DelegateCommand(() => { PictureToDisplay = null; _haveAPictureViewModel.Picture = null; });
            // FromStream takes a factory, so each time the image source is read a new MemoryStream
            // is built over the same bytes.
            PictureToDisplay = _haveAPictureViewModel.Picture != null
                ? ImageSource.FromStream(() => new MemoryStream(_haveAPictureViewModel.Picture))
                : null;
            EditImageCommand = new DelegateCommand(EditImage);
            if (_imageEditedSubscription != null)
            {
                _messenger.UnSubscribe(_imageEditedSubscription);
            }
            _imageEditedSubscription = _messenger.Subscribe<ImageEditedMessage>(OnImageEditedMessage);
            TitleText = Pelnenix.VelneVel.Core.Properties.Resources.measurementedit_act_photo_title;
        }

        public bool ImageLoaded
        {
            get { return _imageLoaded; }
            set
            {
                SetProperty(ref _imageLoaded, value);
                UpdateShowEditBtn();
            }
        }

        public bool ShowEditBtn
        {
            get { return _showEditBtn; }
            set { SetProperty(ref _showEditBtn, value); }
        }

        public string TitleText
        {
            get { return _titleText; }
            set { SetProperty(ref _titleText, value); }
        }

        public ICommand DeleteCommand
        {
            get { return _deletecommand; }
            set { SetProperty(ref _deletecommand, value); }
        }

        public ICommand EditImageCommand
        {
            get { return _editImagecommand; }
            set { SetProperty(ref _editImagecommand, value); }
        }

        public ICommand Command
        {
            get { return command; }
            set
            {
                SetProperty(ref command, value);
            }
        }

        public ImageSource PictureToDisplay
        {
            get { return pictureToDisplay; }
            set
            {
                SetProperty(ref pictureToDisplay, value);
                // Runs after every assignment, even when SetProperty found no change. The
                // ImageLoaded setter then recomputes ShowEditBtn.
                ImageLoaded = pictureToDisplay != null;
            }
        }

        private void OnImageEditedMessage(ImageEditedMessage obj)
        {
            PictureToDisplay = ImageSource.FromStream(() => new MemoryStream(obj.Picture));
            _haveAPictureViewModel.Picture = obj.Picture;
        }

        private void UpdateShowEditBtn()
        {
            // For example, a picture shown on a logo button gives true && !true, which is false,
            // so the edit button stays hidden.
            ShowEditBtn = ImageLoaded && !_isImageLogo;
        }
        private async void EditImage()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            var image = new MemoryStream(_haveAPictureViewModel.Picture);
            // ImageEditPage receives the bytes as a stream under the key "picture". The edited
            // image returns through OnImageEditedMessage, not as a navigation result.
            navigationParameters.Add("picture", image);
            await _navigationService.NavigateAsync("ImageEditPage", navigationParameters);
        }
        /// <summary>
        /// The async void wrapper lets a parameterless DelegateCommand start the Task-returning
        /// method. Errors inside TakePictureAsync are caught there.
        /// </summary>
        private async void TakePicture()
        {
            await TakePictureAsync();
        }
        private async Task TakePictureAsync()
        {
            var takePictureOrFromGallery = new List<string>();
            try
            {
                takePictureOrFromGallery.AddRange(new[] { Pelnenix.VelneVel.Core.Properties.Resources.all_photo_from_camera, Pelnenix.VelneVel.Core.Properties.Resources.all_photo_from_gallery });
                string answer = null;
                // Logos skip the choice dialog and are always taken from the gallery.
                if (!_isImageLogo)
                {
                    answer = await _modalPageService.Show(Pelnenix.VelneVel.Core.Properties.Resources.measurement_act_take_photo_of, takePictureOrFromGallery);
                }
                else
                {
                    answer = Pelnenix.VelneVel.Core.Properties.Resources.all_photo_from_gallery;
                }
                byte[] photo = null;
                var cameraHelper = new CameraHelper();
                // The answer is compared with the same resource strings that were offered as
                // choices. Any other answer leaves photo null, and the current picture is kept.
                if (answer == Pelnenix.VelneVel.Core.Properties.Resources.all_photo_from_camera)
                {
                    photo = await cameraHelper.TakePhotoAsync();
                }
                else if (answer == Pelnenix.VelneVel.Core.Properties.Resources.all_photo_from_gallery)
                {
                    photo = await cameraHelper.PickPhotoAsync();
                }
                if (photo != null)
                {
                    _haveAPictureViewModel.Picture = photo;
                    // The lambda captures photo, so every read of the image source gets a fresh
                    // stream over these bytes.
                    PictureToDisplay = ImageSource.FromStream(() => new MemoryStream(photo));
                }
            }
            catch (Exception exception)
            {
                // Failures in the dialog, the camera or the gallery are only logged. Nothing is
                // rethrown, and the previous picture stays in place.
                LogManager.DebugWriteLine(exception.ToString());
            }
        }
    }
}
