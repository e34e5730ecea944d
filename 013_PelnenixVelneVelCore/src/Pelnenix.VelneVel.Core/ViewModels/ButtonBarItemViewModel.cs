/*
 * Holds the bindable state of one button in a button bar: the image it shows, whether it is
 * visible, and the commands it runs on tap and on long press.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using Base.Prism;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class ButtonBarItemViewModel : ViewModelBase
    {
        public ButtonBarItemViewModel(ImageSource imageSource, ICommand command, bool isVisible = true, ICommand longPressedCommand = null)
        {
            ImageSource = imageSource;
            Command = command;
            IsVisible = isVisible;
            LongPressedCommand = longPressedCommand;
        }

        public ICommand Command
        {
            get => _command;
            set => SetProperty(ref _command, value);
        }

        #region button bar images

        public ImageSource ImageSource
        {
            get => _imageSource;
            set => SetProperty(ref _imageSource, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        /// <summary>
        /// Unlike the other properties this one is get-only, so it is fixed at construction and
        /// raises no change notification. It stays null when the constructor argument is omitted.
        /// </summary>
        public ICommand LongPressedCommand { get; }
        private ICommand _command;
        private ImageSource _imageSource;
        private bool _isVisible;
        #endregion
    }
}
