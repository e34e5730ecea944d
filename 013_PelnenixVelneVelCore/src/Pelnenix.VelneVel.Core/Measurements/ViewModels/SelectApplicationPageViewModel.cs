/*
 * Backs a page that lists products filtered by their description and lets the user open one,
 * create one or copy one. Each time the page is navigated to, and each time SearchText changes,
 * Items is rebuilt from the product persistence service. Picking an item navigates to
 * "MeasurementPage" with its ID. Adding or copying first stores a product and then navigates to
 * "EditApplicationPage" with that product's UI data. If no suitable reading type is found, or a
 * copy cannot be made, a database error is shown through the informer service.
 */
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class SelectApplicationPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly INavigationService _navigationService;
        private readonly IProductPersistenceService _productPersistenceService;
        private readonly IProductUiProvider _productUiProvider;
        private readonly IPersistenceService<ReadingType> _readingTypePersistenceService;
        private readonly IDataManager _dataManager;
        private readonly IInformerService _informerService;
        private readonly IPageDialogService _dialogService;
        /// <summary>
        /// Starts as an empty collection rather than null, so the copy button's Items.Count check
        /// works before the first load.
        /// </summary>
        private ObservableCollection<ListItemViewModel> _items = new ObservableCollection<ListItemViewModel>();
        public ObservableCollection<ListItemViewModel> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        private ObservableCollection<ButtonBarItemViewModel> _controlButtons;
        public ObservableCollection<ButtonBarItemViewModel> ControlButtons
        {
            get => _controlButtons;
            set => SetProperty(ref _controlButtons, value);
        }

        private ListItemViewModel _selectedItem;

        public SelectApplicationPageViewModel(INavigationService navigationService,
                                              IProductPersistenceService productPersistenceService,
                                              IProductUiProvider productUiProvider,
                                              IPersistenceService<ReadingType> readingTypePersistenceService,
                                              IDataManager dataManager,
                                              IInformerService informerService,
                                              IPageDialogService dialogService) : base(navigationService)
        {
            _navigationService = navigationService;
            _productPersistenceService = productPersistenceService;
            _productUiProvider = productUiProvider;
            _readingTypePersistenceService = readingTypePersistenceService;
            _dataManager = dataManager;
            _informerService = informerService;
            _dialogService = dialogService;


            // The add button is always enabled. The copy command is enabled only while Items is
            // non-empty. ObservesProperty re-checks this only when the Items property itself is
            // replaced, which LoadFilteredItems does on every reload.
            ControlButtons = new ObservableCollection<ButtonBarItemViewModel>
            {
                new ButtonBarItemViewModel(GlobalImages.AddImage,
                                                                 new DelegateCommand(AddApplication),
                                                                 true, null),
                                new ButtonBarItemViewModel(GlobalImages.CopyImage,
                                                                 new DelegateCommand(CopyApplication,
                                                                                     () => Items.Count > 0)
                                                                 .ObservesProperty(() => Items),
                                                                 true, null)
            };
        }

        public ListItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // SetProperty returns true only when the value actually changed. A null value,
                // such as a cleared selection, is stored but never triggers navigation.
                if (SetProperty(ref _selectedItem, value) && _selectedItem != null)
                {
                    var navigationParameters = new NavigationParameters { { "ApplicationId", _selectedItem.Id } };
                    // The navigation task is not awaited, so the setter returns before navigation
                    // completes.
                    _navigationService.FiNavigateAsync("MeasurementPage", navigationParameters);
                    // Clears the backing field without raising a change notification. Choosing the
                    // same item again later then still counts as a change from null and navigates
                    // again.
                    _selectedItem = null;
                }
            }
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Reloads on every arrival at the page, so products added or copied on the edit page
            // show up on return.
            LoadFilteredItems();
        }

        private void AddApplication()
        {
            var settings = _dataManager.GetSettings();
            // Takes the first reading type whose unit category is mass and whose displayed unit
            // matches the measurement unit in the settings. The new product is created with that
            // single reading type ID.
            var readingType = _readingTypePersistenceService.Query()
                                                            .FirstOrDefault(r => r.AlgosUnit == (int)AlgosUnitEnum.Mass &&
                                                                                 r.DisplayedUnit == (int)settings.MeasurementUnit);
            if (readingType != null)
            {
                var newMission = _productPersistenceService.InsertNewComplete(new[] { readingType.ID });
                EditProduct(newMission.ID);
            }
            else
            {
                _informerService.ShowError(Resources.DataBaseError);
            }
        }

        private async void CopyApplication()
        {
            // The action sheet shows product names, so the chosen name is the only link back to
            // the product.
            string[] labels = Items.ToList().ConvertAll(l => l.Name).ToArray();
            var result = await _dialogService.DisplayActionSheetAsync(Resources.newmissionselection_act_select_batch_to_copy_title,
                                            Resources.dialog_cancel, null, labels);

            // A null result or the cancel label means nothing was chosen, so no error is shown.
            if (result != null && result != Resources.dialog_cancel)
            {
                bool resultOK = false;
                // Matches by name. If two products share a description, the first one in Items is
                // copied.
                var listItem = Items.FirstOrDefault(item => item.Name == result);
                if (listItem != null)
                {
                    var productCopy = _productPersistenceService.CopyComplete(listItem.Id);
                    if (productCopy != null)
                    {
                        EditProduct(productCopy.ID);
                        resultOK = true;
                    }
                }

                // Reached when the name no longer matches an item or CopyComplete returns null.
                if (!resultOK)
                {
                    _informerService.ShowError(Resources.DataBaseError);
                }
            }
        }

        private void EditProduct(int productId)
        {
            var ui = _productUiProvider.GetProductById(productId);
            NavigationParameters parameters = new NavigationParameters { { "product", ui } };
            _navigationService.FiNavigateAsync("EditApplicationPage", parameters);
        }

        private void LoadFilteredItems()
        {
            // Uses the current SearchText as the filter, which is null until the user first types.
            var products = _productPersistenceService.GetAllFilteredByDescription(SearchText);

            // Replaces the whole collection rather than editing it. This raises the Items change
            // that the copy command observes.
            Items = new ObservableCollection<ListItemViewModel>(products.Select(p => new ListItemViewModel(p.ID, p.Description)));
        }

        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            // Passes LoadFilteredItems as the change callback, so each new search text immediately
            // re-queries the list.
            set => SetProperty(ref _searchText, value, LoadFilteredItems);
        }
    }
}
