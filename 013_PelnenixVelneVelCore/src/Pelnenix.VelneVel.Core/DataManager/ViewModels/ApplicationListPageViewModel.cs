/*
 * Lists stored products with their block and measurement counts, lets the user pick one to open,
 * and offers deleting, exporting and importing them. The list is rebuilt from the persistence
 * service on every navigation to the page and on every change of SearchText. Each row's
 * SelectedChanged event feeds RefreshButtons. That method sets ShowSelectAll and ShowDeselectAll,
 * and those two flags decide which toolbar commands can run. Import runs on its own thread and
 * talks to the display unit through a Service connection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DeviceCommunication.Contract;
using Pelnenix.Sdk.MMSInspection;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.DataManager.ViewModels.DataConverter;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Syncfusion.DataSource.Extensions;

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels {
    public class ApplicationListPageViewModel : ViewModelBaseNavigationAware {
        private readonly INavigationService _navigationService;
        private readonly IProductPersistenceService _productPersistenceService;
        private readonly IDataManager _dataManager;
        private readonly IPageDialogService _dialogService;
        private readonly IExportHelper _exportHelper;
        private readonly IProductUiProvider _productUiProvider;
        private readonly IDeviceManager _deviceManager;
        private readonly IInformerService _informerService;


        public ApplicationListPageViewModel(INavigationService navigationService,
            IProductPersistenceService productPersistenceService, IDataManager dataManager,
            IPageDialogService dialogService, IExportHelper exportHelper, IProductUiProvider productUiProvider,
            IDeviceManager deviceManager, IInformerService informerService) :
                base(navigationService) {
            _navigationService = navigationService;
            _productPersistenceService = productPersistenceService;
            _dataManager = dataManager;
            _dialogService = dialogService;
            _exportHelper = exportHelper;
            _productUiProvider = productUiProvider;
            _deviceManager = deviceManager;
            _informerService = informerService;

            // ObservesProperty makes each command re-check CanExecute when its flag changes.
            // Delete, deselect-all and export need at least one selected row (ShowDeselectAll),
            // select-all needs at least one unselected row, and import can always run.
            ControlButtons = new ObservableCollection<ButtonBarItemViewModel>
            {
                new ButtonBarItemViewModel(
                    GlobalImages.DeleteImage,
                    new DelegateCommand(DeleteApplications, () => ShowDeselectAll)
                        .ObservesProperty(() => ShowDeselectAll)),
                new ButtonBarItemViewModel(
                    GlobalImages.CheckAllImage,
                    new DelegateCommand(SelectAll, () => ShowSelectAll)
                        .ObservesProperty(() => ShowSelectAll)),
                new ButtonBarItemViewModel(
                    GlobalImages.UncheckAllImage,
                    new DelegateCommand(DeselectAll, () => ShowDeselectAll)
                        .ObservesProperty(() => ShowDeselectAll)),
                new ButtonBarItemViewModel(
                    GlobalImages.ExportMeasurementImage,
                    new DelegateCommand(Export, () => ShowDeselectAll)
                        .ObservesProperty(() => ShowDeselectAll)),
                new ButtonBarItemViewModel(
                    GlobalImages.ImportMeasurementImage,
                    new DelegateCommand(Import))
            };
        }


        private ObservableCollection<ApplicationListItemViewModel> _items =
            new ObservableCollection<ApplicationListItemViewModel>();

        public ObservableCollection<ApplicationListItemViewModel> Items {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }


        private ObservableCollection<ButtonBarItemViewModel> _controlButtons;

        public ObservableCollection<ButtonBarItemViewModel> ControlButtons {
            get { return _controlButtons; }
            set { SetProperty(ref _controlButtons, value); }
        }


        /// <summary>
        /// Reloading on each arrival means the counts and deletions made on other pages show up
        /// when the user returns.
        /// </summary>
        public override void OnNavigatedTo(NavigationParameters parameters) {
            base.OnNavigatedTo(parameters);
            LoadFilteredItems();
        }

        /// <summary>
        /// The new rows are collected in a local list and assigned only at the end. If any query
        /// throws, the error is logged and the previous Items stay untouched. Each product costs
        /// two data manager queries, one for blocks and one for measurements.
        /// </summary>
        private void LoadFilteredItems() {
            try {
                var apps = _productPersistenceService.GetAllFilteredByDescription(SearchText);
                var items = new List<ApplicationListItemViewModel>();
                foreach (var product in apps) {
                    var blockCount = _dataManager.GetBlockCount(product.ID);
                    var measCount = _dataManager.GetAllMeasurementCount(product.ID);
                    var item = new ApplicationListItemViewModel(
                        product.ID,
                        product.Description,
                        blockCount,
                        measCount,
                        product.Picture != null,
                        !string.IsNullOrEmpty(product.Comment));
                    item.SelectedChanged += ApplicationListItemViewModelOnSelectedChanged;
                    items.Add(item);
                }

                // Replacing the whole collection raises one Items change rather than one add
                // notification per row.
                Items = new ObservableCollection<ApplicationListItemViewModel>(items);
                // For an empty result both flags become false, which disables every command except
                // import.
                RefreshButtons();
            } catch (Exception e) { LogManager.TrackError(e); }
        }

        private void ApplicationListItemViewModelOnSelectedChanged(object sender, EventArgs eventArgs) => RefreshButtons();

        /// <summary>
        /// With three rows of which one is selected, both flags are true. With all three selected,
        /// only ShowDeselectAll is true.
        /// </summary>
        private void RefreshButtons() {
            ShowSelectAll = Items.Any(it => !it.Selected);
            ShowDeselectAll = Items.Any(it => it.Selected);
        }

        /// <summary>
        /// A new command object is created each time the property is read.
        /// </summary>
        public ICommand SelectApplicationCommand
            => new DelegateCommand<ApplicationListItemViewModel>(SelectApplication);

        private void SelectApplication(ApplicationListItemViewModel application) {
            var parameters = new NavigationParameters
            {
                { "ApplicationId", application.Id }
            };

            var blockCount = _dataManager.GetBlockCount(application.Id);
            // A product with a block count of 0 opens straight on MeasurementPage, and any count
            // of 1 or more opens BlockListPage.
            var uri = blockCount < 1 ? "MeasurementPage" : "BlockListPage";
            // The navigation task is not awaited, so this method returns before navigation
            // finishes.
            _navigationService.FiNavigateAsync(uri, parameters);
        }


        private string _searchText;

        public string SearchText {
            get { return _searchText; }
            // Prism's SetProperty runs the callback only when the new text differs from the old
            // one, so assigning the same search text does not reload the list.
            set { SetProperty(ref _searchText, value, LoadFilteredItems); }
        }

        private void SelectAll() => SelectAllItems(true);

        private void DeselectAll() => SelectAllItems(false);

        private void SelectAllItems(bool selected) => Items.ForEach(i => { i.Selected = selected; });

        /// <summary>
        /// Nothing is deleted unless the user confirms the dialog.
        /// </summary>
        private async void DeleteApplications() {
            var confirmed = await _dialogService.DisplayAlertAsync(Properties.Resources.all_warning,
                Properties.Resources.all_delete_selected_confirmation, Properties.Resources.ok,
                Properties.Resources.dialog_cancel);
            if (!confirmed) {
                return;
            }

            // Walking backwards keeps the indexes of rows not yet visited stable while RemoveAt
            // shifts later rows. With four rows where 1 and 2 are selected, i=3 is skipped, i=2
            // and then i=1 are removed, and i=0 is skipped.
            for (var i = Items.Count - 1; i >= 0; i--) {
                var item = Items[i];
                if (item.Selected) {
                    // The row leaves the view before its stored product is deleted.
                    Items.RemoveAt(i);
                    _dataManager.Delete<Product>(item.Id);
                }
            }

            // Removing rows raises no SelectedChanged, so the flags must be recomputed here.
            RefreshButtons();
        }


        private bool _showSelectAll;

        public bool ShowSelectAll { get { return _showSelectAll; } set { SetProperty(ref _showSelectAll, value); } }

        private bool _showDeselectAll;

        public bool ShowDeselectAll { get { return _showDeselectAll; } set { SetProperty(ref _showDeselectAll, value); } }


        private async void Export() {
            // ToList takes a snapshot of the selected rows, so selection changes during the awaits
            // below do not affect this export.
            var apps = Items.Where(bl => bl.Selected).ToList();
            if (apps.Count < 1) {
                return;
            }

            // Products are exported one after another, each awaited. Rows whose product the UI
            // provider cannot find are skipped without notice.
            foreach (var app in apps) {
                var product = _productUiProvider.GetProductById(app.Id);
                if (product == null) {
                    continue;
                }

                await Export(product);
            }
        }

        private async Task Export(IProductUi product) {
            // The SD card setting is read again for every product, so a change made mid-export
            // applies to the products that follow.
            var saveOnSd = _dataManager.GetSettings().ExportSettings.SaveOnSdCard;
            await _exportHelper.Export(product, saveOnSd);
        }


        /// <summary>
        /// Connecting to the display unit and converting its model run off the calling thread,
        /// which keeps the page responsive.
        /// </summary>
        private void Import() => new fidlgen.osal.Thread.Thread(StartImport).Start();

        /// <summary>
        /// Connect, fetch the model, then hand its batches to Pen2DataConverter, which writes
        /// through the shared data manager. Any failure along the way is logged and reported to the
        /// user with a generic import error.
        /// </summary>
        private void StartImport() {
            var displayUnitService = new Service();
            try {
                displayUnitService.Connect();
                var modelRef = displayUnitService.DisplayUnit.GetModel();
                var converter = new Pen2DataConverter(_dataManager);
                converter.ImportBatches(modelRef.get());
            } catch (Exception e) {
                LogManager.DebugWriteLine($@"{this}.ImportAsync: {e}");
                _informerService.ShowError(Properties.Resources.datamanager_import_error);
            } finally {
                // Disconnect runs in every case, including when Connect itself threw.
                displayUnitService.Disconnect();
            }
        }
    }
}
