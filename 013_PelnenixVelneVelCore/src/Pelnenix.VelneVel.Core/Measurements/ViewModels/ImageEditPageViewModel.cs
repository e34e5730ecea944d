/*
 * Shows an image handed over as a MemoryStream and, on save, publishes the stream's bytes in an
 * ImageEditedMessage together with this view model's ToString.
 */
using System.IO;
using System.Windows.Input;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Tools.Contract;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class ImageEditPageViewModel : ViewModelBaseNavigationAware
  {
    private ImageSource _imageSource;
    private MemoryStream _memStream;
    private UIData.Base.IHaveAPictureViewModel _imgModel;
    private IMessenger _messenger;
    private ICommand _saveCommand;

    public MemoryStream MemoryStream
    {
      get { return _memStream; }
      set
      {
        // This raises no change notification and is only assigned from the navigation parameters.
        if(value != _memStream)
        {
          _memStream = value;
        }
      }
    }

    public ImageSource Image
    {
      get { return _imageSource; }
      set { SetProperty(ref _imageSource, value); }
    }

    public ImageEditPageViewModel(INavigationService navigationService, IMessenger messenger) : base(navigationService)
    {
      _messenger = messenger;
      SaveCommand = new DelegateCommand(OnSaveCommand);
    }

    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);
      MemoryStream = GetObjectFromNavigationContext<MemoryStream>(parameters);
      // The delegate reads the MemoryStream property when the image loads, not when this line
      // runs.
      Image = ImageSource.FromStream(() => MemoryStream);
    }

    public ICommand SaveCommand
    {
      get { return _saveCommand; }
      set { SetProperty(ref _saveCommand, value); }
    }

    private void OnSaveCommand()
    {
      // ToArray copies the whole stream content regardless of its current position.
      _messenger.Publish(new ImageEditedMessage(this.ToString(), _memStream.ToArray()));
    }
  }
}
