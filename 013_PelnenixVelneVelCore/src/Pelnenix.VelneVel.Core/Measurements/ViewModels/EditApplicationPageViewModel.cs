/*
 * Edits a ProductUi passed in through the navigation context. On forward navigation it loads the
 * product, derives FixedBlockSize from BlockSize > 0, takes the first reading-type map and builds
 * a camera button view model for the product. A single toolbar button exports the product, using
 * the SD-card flag from the stored settings. On leaving, reversed tolerance bounds are swapped and
 * the product is saved, with BlockSize reset to 0 when fixed block size is off.
 */
using System.Collections.ObjectModel;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class EditApplicationPageViewModel : ViewModelBaseNavigationAware, ISaveOnDisappear
    {
        private readonly IModalPageService _modalPageService;
        private readonly IDataManager _dataManager;
        private readonly IExportHelper _exportHelper;
        private IMessenger _messenger;
        private ObservableCollection<ButtonBarItemViewModel> _controlButtons;
        private CameraButtonViewModel _cameraViewModel;

        private bool _fixedBlockSize;
        private IProductReadingTypeMapUi _firstProductReadingTypeMap;
        private ProductUi _product;

        public EditApplicationPageViewModel(INavigationService navigationService, IModalPageService modalPageService,
            IDataManager dataManager, IExportHelper exportHelper, IMessenger messenger) : base(navigationService)
        {
            _modalPageService = modalPageService;
            _dataManager = dataManager;
            _exportHelper = exportHelper;
            _messenger = messenger;
            ControlButtons = new ObservableCollection<ButtonBarItemViewModel>
            {
                new ButtonBarItemViewModel(GlobalImages.ExportMeasurementImage, new DelegateCommand(Export), true)
            };
        }

        /// <summary>
        /// This is async void so it fits DelegateCommand's Action. It does nothing without a
        /// product and reads the SD-card setting on each export, so the current setting applies.
        /// </summary>
        private async void Export()
        {
            if (Product == null)
                return;

            var saveToSdCard = _dataManager.GetSettings().ExportSettings.SaveOnSdCard;

            await _exportHelper.Export(Product, saveToSdCard);
        }

        public ObservableCollection<ButtonBarItemViewModel> ControlButtons
        {
            get => _controlButtons;
            set => SetProperty(ref _controlButtons, value);
        }

        public CameraButtonViewModel CameraViewModel
        {
            get => _cameraViewModel;
            set => SetProperty(ref _cameraViewModel, value);
        }

        public bool FixedBlockSize
        {
            get => _fixedBlockSize;

            set
            {
                SetProperty(ref _fixedBlockSize, value);

                // Turning fixed block size on while BlockSize is 0 seeds a block size of 5; a
                // non-zero size is kept. Product must be set before this is set to true, but
                // setting false never touches Product.
                if (_fixedBlockSize && Product.BlockSize == 0)
                {
                    Product.BlockSize = 5;
                }
            }
        }

        public IProductReadingTypeMapUi FirstProductReadingTypeMap
        {
            get => _firstProductReadingTypeMap;
            set => SetProperty(ref _firstProductReadingTypeMap, value);
        }

        public ProductUi Product
        {
            get => _product;
            set => SetProperty(ref _product, value);
        }

        #region Lifecycle

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // On back navigation the current product and its edits are kept rather than reloaded
            // from the context.
            if (parameters.IsBackNav() == false)
            {
                if (GetObjectFromNavigationContext<ProductUi>(parameters) is ProductUi product)
                {
                    Product = product;

                    // This is assigned after Product so the setter sees the loaded product; since
                    // BlockSize > 0 gives true, the setter's seeding never overwrites an existing
                    // size.
                    FixedBlockSize = Product.BlockSize > 0;

                    FirstProductReadingTypeMap = Product.FirstProductReadingTypeMap;
                    CameraViewModel = new CameraButtonViewModel(Product, _modalPageService, NavigationService, _messenger);
                }
            }
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            // When tolerances are set and bottom exceeds top, the two are swapped so that bottom
            // <= top. For example, bottom 10 and top 2 become bottom 2 and top 10.
            if (FirstProductReadingTypeMap != null && FirstProductReadingTypeMap.AreTolerancesSet && FirstProductReadingTypeMap.ToleranceBottomValue > FirstProductReadingTypeMap.ToleranceTopValue)
            {
                // fix swap
                var saveTemp = FirstProductReadingTypeMap.ToleranceBottomValue;
                FirstProductReadingTypeMap.ToleranceBottomValue = FirstProductReadingTypeMap.ToleranceTopValue;
                FirstProductReadingTypeMap.ToleranceTopValue = saveTemp;
            }

            base.OnNavigatedFrom(parameters);
            // The map is cleared after the swap check; Save works on Product, not on this
            // property.
            FirstProductReadingTypeMap = null;
            Save();
        }


        /// <summary>
        /// Fixed block size off is stored as BlockSize 0, which OnNavigatedTo reads back as
        /// FixedBlockSize false. Nothing is saved without a product.
        /// </summary>
        public void Save()
        {
            if (Product != null)
            {
                if (FixedBlockSize == false)
                {
                    Product.BlockSize = 0;
                }

                Product.SaveProperties();
            }
        }

        #endregion
    }
}
