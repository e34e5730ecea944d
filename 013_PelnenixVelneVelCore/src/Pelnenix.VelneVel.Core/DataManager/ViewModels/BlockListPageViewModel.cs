/*
 * Backs a page that lists the blocks of one product, numbers them in storage order, filters them
 * by number and acts on the user's selection. OnNavigatedTo takes the product id from navigation.
 * LoadFilteredItems then reads the blocks through the data manager, wraps each one in a list item
 * and hooks that item's selection event. Selection changes reported by the items go to
 * RefreshButtons, whose three flags drive CanExecute for the button bar commands. Selected ids
 * feed deletion, statistics and export. Tapping a block or editing navigates using the stored
 * _productId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Properties;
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

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels
{
    public class BlockListPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IProductPersistenceService _productPersistenceService;
        private readonly IDataManager _dataManager;
        private readonly ISaveFileService _saveFileService;
        private readonly IOpenFileService _openFileService;
        private readonly IShare _shareFiles;
        private readonly IProductUiProvider _productUiProvider;
        private readonly IPermissionChecker _permissionChecker;
        private readonly IPageDialogService _dialogService;
        private readonly IModalPageService _modalPageService;
        private readonly IChartService _chartService;
        private readonly PdfExportBlockCreator _pdfExportBlockCreator;
        private readonly ICsvCreator _csvCreator;
        private readonly IExportHelper _exportHelper;
        private int _productId;
        private string _title;
        private ObservableCollection<BlockListItemViewModel> _items = new ObservableCollection<BlockListItemViewModel>();
        private string _searchText;
        private ObservableCollection<ButtonBarItemViewModel> _controlButtons;
        private bool _isAnyItemSelected;
        private bool _showSelectAll;
        private bool _showDeselectAll;

        public ObservableCollection<BlockListItemViewModel> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        public ObservableCollection<ButtonBarItemViewModel> ControlButtons
        {
            get { return _controlButtons; }
            set { SetProperty(ref _controlButtons, value); }
        }

        public BlockListPageViewModel(INavigationService navigationService,
            IProductPersistenceService productPersistenceService,
            IDataManager dataManager,
            ISaveFileService saveFileService,
            IShare shareFiles,
            IProductUiProvider productUiProvider,
            IPermissionChecker permissionChecker,
            IPageDialogService dialogService,
            IModalPageService modalPageService,
            IOpenFileService openFileService,
            IChartService chartService,
            PdfExportBlockCreator pdfExportBlockCreator,
            ICsvCreator csvCreator,
            IExportHelper exportHelper)
            : base(navigationService)
        {
            _navigationService = navigationService;
            _productPersistenceService = productPersistenceService;
            _dataManager = dataManager;
            _saveFileService = saveFileService;
            _shareFiles = shareFiles;
            _productUiProvider = productUiProvider;
            _permissionChecker = permissionChecker;
            _dialogService = dialogService;
            _modalPageService = modalPageService;
            _openFileService = openFileService;
            _chartService = chartService;
            _pdfExportBlockCreator = pdfExportBlockCreator;
            _csvCreator = csvCreator;
            _exportHelper = exportHelper;

            // Six buttons, in bar order. Delete, deselect all and export share the ShowDeselectAll
            // guard, select all uses ShowSelectAll, statistics uses IsAnyItemSelected, and edit
            // has no guard. ObservesProperty makes each command re-query CanExecute when the flag
            // it reads raises a change, so updating the flags in RefreshButtons is enough to keep
            // the bar in step.
            ControlButtons = new ObservableCollection<ButtonBarItemViewModel>(new List<ButtonBarItemViewModel>
            {
                new ButtonBarItemViewModel(GlobalImages.DeleteImage, new DelegateCommand(DeleteBlocks, () => ShowDeselectAll).ObservesProperty(() => ShowDeselectAll)),
                new ButtonBarItemViewModel(GlobalImages.CheckAllImage, new DelegateCommand(SelectAll, () => ShowSelectAll).ObservesProperty(() => ShowSelectAll)),
                new ButtonBarItemViewModel(GlobalImages.UncheckAllImage, new DelegateCommand(DeselectAll, () => ShowDeselectAll).ObservesProperty(() => ShowDeselectAll)),
                new ButtonBarItemViewModel(GlobalImages.StatisticsImage, new DelegateCommand(ShowStatistics, () => IsAnyItemSelected).ObservesProperty(() => IsAnyItemSelected)),
                new ButtonBarItemViewModel(GlobalImages.EditImage, new DelegateCommand(Edit)),
                new ButtonBarItemViewModel(GlobalImages.ExportMeasurementImage, new DelegateCommand(Export, () => ShowDeselectAll).ObservesProperty(() => ShowDeselectAll)),
            });
        }

        /// <summary>
        /// Passes the product looked up by the stored _productId, not any selected block, to the
        /// edit page under the key "product".
        /// </summary>
        private async void Edit()
        {
            var navigationParameters = new NavigationParameters();
            var product = _productUiProvider.GetProductById(_productId);
            navigationParameters.Add("product", product);

            await _navigationService.NavigateAsync("EditApplicationPage", navigationParameters);
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            try
            {
                // On back navigation the id and title from the earlier forward visit are kept, and
                // only a forward navigation reads a new id.
                if (!parameters.IsBackNav())
                {
                    _productId = GetObjectFromNavigationContext<int>(parameters);
                    // Ids below 1 are rejected by throwing, but the catch below only logs, so the
                    // list still loads with that id.
                    if (_productId < 1)
                    {
                        throw new Exception($"Invalid Product with Id {_productId}");
                    }

                    Title = _productPersistenceService.GetById(_productId).Description;
                }
            }
            catch (Exception exc)
            {
                LogManager.TrackError(exc);
            }

            // Runs on each arrival, back navigation included, so the list is rebuilt from the
            // store whenever the page is shown.
            LoadFilteredItems();
        }

        /// <summary>
        /// Rebuilds the whole list from the store instead of filtering the current items, so
        /// selections are dropped on each reload. If anything throws before the assignment, the
        /// previous Items stay in place.
        /// </summary>
        private void LoadFilteredItems()
        {
            try
            {
                var blocks = _dataManager.GetBlocks(_productId).ToList();

                var filteredBlocks = FilterBlocksForIndex(blocks, SearchText);
                Items = new ObservableCollection<BlockListItemViewModel>(filteredBlocks);

                // The items were replaced wholesale, so the button flags must be recomputed from
                // the new list.
                RefreshButtons();
            }
            catch (Exception exc)
            {
                LogManager.TrackError(exc);
            }
        }

        private IEnumerable<BlockListItemViewModel> FilterBlocksForIndex(IEnumerable<Block> blocks, string searchText)
        {
            int index = 1;
            // Numbers are assigned to all blocks before filtering, so a block shows the same
            // number whatever the search text.
            var blockModels = blocks.ToList().ConvertAll(block => ConvertBlock(block, ref index));

            if (!string.IsNullOrEmpty(searchText))
            {
                if (int.TryParse(searchText, out var ind))
                {
                   // Matches on digits contained in the index after reparsing the text. "1" keeps
                   // blocks 1, 10, 11 and 21, and "01" parses to 1 and gives the same result.
                   blockModels = blockModels.Where(bl => bl.Index.ToString().Contains(ind.ToString())).ToList();
                }
                else
                {
                    // Text that does not parse as an integer, such as a word, empties the list;
                    // null or empty text skips filtering.
                    blockModels = new List<BlockListItemViewModel>();
                }
            }

            return blockModels;
        }

        private BlockListItemViewModel ConvertBlock(Block block, ref int index)
        {
            // One data manager call per block, so building the list costs as many count queries as
            // there are blocks.
            var measurementCount = _dataManager.GetMeasurementCount(block.ID);
            // Post-increment through the ref parameter: the first call yields 1 and leaves the
            // caller's counter at 2 for the next block.
            int actualIndex = index++;

            string name = $"{Resources.all_sub_batch.ToUpper()} {actualIndex}";
            var viewModel = new BlockListItemViewModel(
                                                block.ID, 
                                                actualIndex, 
                                                name,
                                                measurementCount, 
                                                block.Picture != null, !string.IsNullOrEmpty(block.Comment));
            // From here on, each selection toggle on this item re-runs RefreshButtons.
            viewModel.SelectedChanged += BlockListItemViewModelOnSelectedChanged;
            return viewModel;
        }

        public string SearchText
        {
            get { return _searchText; }
            // The callback runs only when the text actually changes, and each change reloads and
            // refilters from the store.
            set { SetProperty(ref _searchText, value, LoadFilteredItems); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public ICommand SelectBlockCommand
        {
            // A new command instance is created on each read of this property.
            get { return new DelegateCommand<BlockListItemViewModel>(SelectBlock); }
        }

        private void SelectBlock(BlockListItemViewModel block)
        {
            var navigationParameters = new NavigationParameters();

            // The tester name is read from the current settings at tap time. The Block sent on
            // carries only the id, product id and tester name, not the stored block's other
            // fields.
            string tester = _dataManager.GetSettings().UserName;
            var blockParam = new Block() { ID = block.Id, ProductId = _productId, TesterName = tester };
            navigationParameters.Add("Block", blockParam);
            // The navigation result is not awaited, so this method returns before the page opens.
            _navigationService.FiNavigateAsync("MeasurementPage", navigationParameters);
        }

        private async void DeleteBlocks()
        {
            var result = await _dialogService.DisplayAlertAsync(
                Resources.all_warning,
                Resources.all_delete_selected_confirmation,
                Resources.ok,
                Resources.dialog_cancel);

            // Cancelling leaves both the selection and the store untouched.
            if (!result)
            {
                return;
            }

            // Walks backwards so RemoveAt does not shift items not yet visited. With three items
            // where the first two are selected, index 1 and then index 0 are removed and the third
            // item remains. Surviving items keep their old numbers because the list is not
            // reloaded.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                var item = Items[i];
                if (item.Selected)
                {
                    Items.RemoveAt(i);
                    _dataManager.Delete<Block>(item.Id);
                }
            }

            RefreshButtons();
        }

        private void ShowStatistics()
        {
            var blocIds = new List<int>();

            // Ids are collected in reverse list order and passed with the product id to the
            // evaluation page.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                var item = Items[i];
                if (item.Selected)
                {
                    blocIds.Add(item.Id);
                }
            }

            var p = new NavigationParameters();
            p.Add("BlockIds", blocIds);
            p.Add("ProductId", _productId);
            _navigationService.FiNavigateAsync("FinalEvaluationPage", p);
        }

        private void BlockListItemViewModelOnSelectedChanged(object sender, EventArgs eventArgs)
        {
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            // On an empty list all three flags become false. With three items and one selected,
            // IsAnyItemSelected and ShowSelectAll are both true, so every guarded button is
            // enabled. With all three selected, ShowSelectAll turns false.
            IsAnyItemSelected = Items.Any(it => it.Selected);
            ShowSelectAll = Items.Any(it => !it.Selected);
            ShowDeselectAll = IsAnyItemSelected;
        }

        private void SelectAll()
        {
            SelectAllItems(true);
        }

        private void DeselectAll()
        {
            SelectAllItems(false);
        }

        private void SelectAllItems(bool selected)
        {
            // This method does not call RefreshButtons itself; the buttons update through the
            // SelectedChanged handlers hooked in ConvertBlock.
            Items.ForEach(i => i.Selected = selected);
        }

        public bool IsAnyItemSelected
        {
            get { return _isAnyItemSelected; }
            set { SetProperty(ref _isAnyItemSelected, value); }
        }

        public bool ShowSelectAll
        {
            get { return _showSelectAll; }
            set { SetProperty(ref _showSelectAll, value); }
        }

        public bool ShowDeselectAll
        {
            get { return _showDeselectAll; }
            set { SetProperty(ref _showDeselectAll, value); }
        }

        private async Task<string> GetFileName()
        {
            // Day, month and two-digit year as six digits are appended to the default export name,
            // and FileNameChecker settles the final name.
            string currentDateTime = DateTime.Now.ToString("ddMMyy");

            var fileNameChecker = new FileNameChecker(_openFileService, _navigationService);
            return await fileNameChecker.ExportFileName(Resources.measurement_act_export_default_file_name + "_" + currentDateTime);
        }

        private void Export()
        {
            // Nothing happens when no item is selected.
            var blocks = Items.Where(bl => bl.Selected).ToList();
            if (blocks.Count < 1)
            {
                return;
            }

            // The product is looked up again by _productId at export time, and its block UI
            // objects are matched to the selected items by id.
            var searchedBlockUis = _productUiProvider.GetProductById(_productId).Blocks.Where(bl => blocks.Select(b => b.Id).Contains(bl.ID));

            Export(searchedBlockUis);
        }

        private async void Export(IEnumerable<IBlockUi> blockUis)
        {
            if (blockUis == null)
            {
                return;
            }

            var blockList = blockUis.ToList();
            bool saveOnSdCard = _dataManager.GetSettings().ExportSettings.SaveOnSdCard;
            // Two or more blocks go into one CSV file whose name depends on the SD card setting. A
            // single block goes through the export helper, which receives the setting itself.
            if (blockList.Count > 1)
            {
                await _csvCreator.CreateCsv(blockList, await ExportFileName(saveOnSdCard));
            }
            else
            {
                await _exportHelper.Export(blockList[0], saveOnSdCard);
            }
        }

        private async Task<string> ExportFileName(bool saveOnSdCard)
        {
            string fileName;
            // Only the SD card path asks FileNameChecker for a dated name; otherwise the plain
            // default name is used.
            if (saveOnSdCard)
            {
                fileName = await GetFileName();
            }
            else
            {
                fileName = Resources.measurement_act_export_default_file_name;
            }

            return fileName;
        }


    }
}
