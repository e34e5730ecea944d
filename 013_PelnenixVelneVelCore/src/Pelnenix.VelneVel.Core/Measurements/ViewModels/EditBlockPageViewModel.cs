/*
 * Edits a BlockUi passed in through the navigation context and builds a camera button view model
 * for it. The block is saved on navigation away and through Save. Unlike the application page, it
 * reloads on every OnNavigatedTo, back navigation included, whenever the context yields a BlockUi.
 */
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class EditBlockPageViewModel : ViewModelBaseNavigationAware, ISaveOnDisappear
    {
        private readonly IModalPageService _modalPageService;
        private CameraButtonViewModel _cameraViewModel;
        private IMessenger _messenger;

        private BlockUi _block;

        #region Constructors

        public EditBlockPageViewModel(INavigationService navigationService, IModalPageService modalPageService,  IMessenger messenger) : base(navigationService)
        {
            _messenger = messenger;
            _modalPageService = modalPageService;
        }

        #endregion

        #region Lifecycle

        public CameraButtonViewModel CameraViewModel
        {
            get => _cameraViewModel;
            set => SetProperty(ref _cameraViewModel, value);
        }

        public BlockUi Block
        {
            get => _block;
            set => SetProperty(ref _block, value);
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // There is no back-navigation check here, so the block and camera view model are
            // replaced whenever the context holds a BlockUi; otherwise the previous block stays.
            if (GetObjectFromNavigationContext<BlockUi>(parameters) is BlockUi block)
            {
                Block = block;
                CameraViewModel = new CameraButtonViewModel(Block, _modalPageService, NavigationService, _messenger);
            }
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // The null-conditional call means nothing is saved if no block was ever received.
            Block?.Save();
        }

        #endregion

        /// <summary>
        /// This is the same save as on navigation away, exposed through ISaveOnDisappear.
        /// </summary>
        public void Save()
        {
            Block?.Save();
        }
    }
}
