/*
 * Lets the user edit export options. An ExportSettings object arrives through navigation, and its
 * values are copied into private properties and shown as a list of menu items: three switches and
 * four rows that open a dialog or a page. Each switch stays in step both ways, through its
 * SwitchStateChanged event and through the row's own command. Returning from the logo page
 * delivers only a LogoUi, which updates the logo. On every navigation away, the values are written
 * back into the same ExportSettings instance and handed to a save callback received with it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
	public class ChangeExportSettingsPageViewModel : ViewModelBaseNavigationAware
	{
		#region private properties

		/// <summary>
		/// Callback delivered alongside the settings on first arrival; it is invoked with the
		/// updated object in OnNavigatedFrom.
		/// </summary>
		private Action<ExportSettings> _saveAction;
		private readonly IPageDialogService _dialogService;
		/// <summary>
		/// Kept from the first arrival and mutated in place on leaving, so the caller's instance
		/// carries the edits as well as the callback argument.
		/// </summary>
		private ExportSettings _exportSettings;
		private readonly IInformerService _informerService;
		private readonly MenuItemViewModel _setHistogramMenuItemViewModel;
		private readonly MenuItemViewModel _setSingleValueDescriptionMenuItemViewModel;
		private readonly MenuItemViewModel _setSaveToSdMenuItemViewModel;
		private readonly MenuItemViewModel _setDecimalPrecisionMenuItemViewModel;
		private readonly MenuItemViewModel _setCsvSeparatorMenuItemViewModel;
		private readonly MenuItemViewModel _setLogoMenuItemViewModel;
		private readonly MenuItemViewModel _setLogoPositionMenuItemViewModel;
		private KeyValuePair<EnumDecimalPlaces, string> _selectedDisplayPrecision;
		private bool _histogram;
		private bool _valuesWithDetailedDescription;
		private bool _saveOnSdCard;
		private EnumDecimalPlaces _decimalPlaces;
		private string _csvSeparator;
		private byte[] _logo;
		private string _logoPosition;
		#endregion
		#region public properties        

		/// <summary>
		/// The order of the Add calls in the constructor is the order of the rows.
		/// </summary>
		public ObservableCollection<ListViewItemViewModelBase> SettingsItems { get; } = new ObservableCollection<ListViewItemViewModelBase>();

		/// <summary>
		/// Maps each precision option to its label. The same map supplies the choices for the
		/// selection dialog and the row's detail text, so any value assigned to DecimalPlaces needs
		/// an entry here.
		/// </summary>
		private Dictionary<EnumDecimalPlaces, string> _decimalPlacesDescription = new Dictionary<EnumDecimalPlaces, string>();
		/// <summary>
		/// The third entry is a localized label, not a tab character; the label is converted to and
		/// from "\t" when settings are loaded and saved.
		/// </summary>
		private readonly List<string> _separators = new List<string> { ";", ",", Resources.Tabulator };
		private List<string> _logoPositions = new List<string> { Resources.logo_alignment_center, Resources.logo_alignment_left, Resources.logo_alignment_right };
		#endregion

		public ChangeExportSettingsPageViewModel(INavigationService navigationService, IInformerService informerService, IPageDialogService dialogService) : base(navigationService)
		{
			_informerService = informerService;
			_dialogService = dialogService;

			// Filled before any navigation, because the DecimalPlaces setter indexes this map when
			// settings are loaded.
			FillDecimalPlacesDescription();

			// The three items built with true here are the ones whose SwitchState is synced in
			// InitialState; the four built with false instead get their Detail text updated by
			// property setters.
			_setHistogramMenuItemViewModel = new MenuItemViewModel("settingsexport_act_histogram", Resources.settingsexport_act_histogram, null, new DelegateCommand(SetHistogram), true, Resources.include_histogram_pdf_export);
			SettingsItems.Add(_setHistogramMenuItemViewModel);

			_setSingleValueDescriptionMenuItemViewModel = new MenuItemViewModel("settingsexport_act_detailed_value", Resources.settingsexport_act_detailed_value, null, new DelegateCommand(SetSingleValueDescription), true, Resources.export_settings_include_description);
			SettingsItems.Add(_setSingleValueDescriptionMenuItemViewModel);

			_setSaveToSdMenuItemViewModel = new MenuItemViewModel("settingsexport_act_save_to_sd", Resources.settingsexport_act_save_to_sd, null, new DelegateCommand(SetSaveToSd), true, Resources.save_export_to_device_storage);
			SettingsItems.Add(_setSaveToSdMenuItemViewModel);

			_setDecimalPrecisionMenuItemViewModel = new MenuItemViewModel("export_settings_display_precision", Resources.export_settings_display_precision, null, new DelegateCommand(SetDecimalPlaces), false, "detail");
			SettingsItems.Add(_setDecimalPrecisionMenuItemViewModel);

			_setCsvSeparatorMenuItemViewModel = new MenuItemViewModel("csv_separator", Resources.csv_separator, null, new DelegateCommand(SetCsvSeparator), false, "detail");
			SettingsItems.Add(_setCsvSeparatorMenuItemViewModel);

			_setLogoMenuItemViewModel = new MenuItemViewModel("set_logo", Resources.export_set_logo, null, new DelegateCommand(SetLogo), false, Resources.export_set_logo_detail);
			SettingsItems.Add(_setLogoMenuItemViewModel);

			_setLogoPositionMenuItemViewModel = new MenuItemViewModel("set_logo_position", Resources.logo_alignemnt_position, null, new DelegateCommand(SetLogoPosition), false,Resources.logo_alignment_position_detail);
			SettingsItems.Add(_setLogoPositionMenuItemViewModel);
		}

		/// <summary>
		/// Loaded values are pushed into the switches before the handlers are attached, so this
		/// initial sync does not pass through the change handlers.
		/// </summary>
		private void InitialState()
		{
			_setHistogramMenuItemViewModel.SwitchState = _histogram;
			_setSingleValueDescriptionMenuItemViewModel.SwitchState = _valuesWithDetailedDescription;
			_setSaveToSdMenuItemViewModel.SwitchState = _saveOnSdCard;

			_setHistogramMenuItemViewModel.SwitchStateChanged += HistogramStateChanged;
			_setSingleValueDescriptionMenuItemViewModel.SwitchStateChanged += ValuesWithDetailStateChanged;
			_setSaveToSdMenuItemViewModel.SwitchStateChanged += SaveOnSdCardStateChanged;
		}

		private void FillDecimalPlacesDescription()
		{
			_decimalPlacesDescription.Clear();
			_decimalPlacesDescription.Add(EnumDecimalPlaces.FromApplication, Resources.settingsexport_act_digits_from_appl);
			_decimalPlacesDescription.Add(EnumDecimalPlaces.Low, Resources.batchaddoredit_act_low);
			_decimalPlacesDescription.Add(EnumDecimalPlaces.Medium, Resources.batchaddoredit_act_medium);
			_decimalPlacesDescription.Add(EnumDecimalPlaces.High, Resources.batchaddoredit_act_high);
		}

		/// <summary>
		/// Copies the switch back into the property when the user flips the switch itself rather
		/// than tapping the row.
		/// </summary>
		private void ValuesWithDetailStateChanged(object sender, EventArgs e)
		{
			ValuesWithDetailedDescription = _setSingleValueDescriptionMenuItemViewModel.SwitchState;
		}

		private void HistogramStateChanged(object sender, EventArgs e)
		{
			Histogram = _setHistogramMenuItemViewModel.SwitchState;
		}

		private void SaveOnSdCardStateChanged(object sender, EventArgs eventArgs)
		{
			SaveOnSdCard = _setSaveToSdMenuItemViewModel.SwitchState;
		}

		public KeyValuePair<EnumDecimalPlaces, string> SelectedDisplayPrecision
		{
			get
			{
				return _selectedDisplayPrecision;
			}
			set
			{
				SetProperty(ref _selectedDisplayPrecision, value);
			}
		}

		private bool Histogram
		{
			get
			{
				return _histogram;
			}
			set
			{
				SetProperty(ref _histogram, value);
			}
		}

		/// <summary>
		/// Tapping the row inverts the property and then mirrors the new value onto the switch.
		/// Both paths end with the field and SwitchState holding the same value.
		/// </summary>
		private void SetHistogram()
		{
			Histogram = !Histogram;
			_setHistogramMenuItemViewModel.SwitchState = _histogram;
		}

		private void SetSingleValueDescription()
		{
			ValuesWithDetailedDescription = !ValuesWithDetailedDescription;
			_setSingleValueDescriptionMenuItemViewModel.SwitchState = _valuesWithDetailedDescription;
		}

		private void SetSaveToSd()
		{
			SaveOnSdCard = !SaveOnSdCard;
			_setSaveToSdMenuItemViewModel.SwitchState = _saveOnSdCard;
		}

		private bool ValuesWithDetailedDescription
		{
			get
			{
				return _valuesWithDetailedDescription;
			}
			set
			{
				SetProperty(ref _valuesWithDetailedDescription, value);
			}
		}

		private bool SaveOnSdCard
		{
			get
			{
				return _saveOnSdCard;
			}
			set
			{
				SetProperty(ref _saveOnSdCard, value);
			}
		}

		public List<string> Separators
		{
			get
			{
				return _separators;
			}
		}

		private EnumDecimalPlaces DecimalPlaces
		{
			get
			{
				return _decimalPlaces;
			}
			set
			{
				SetProperty(ref _decimalPlaces, value);
				// Refreshes the row's detail from the map after the value is stored, e.g. setting
				// High shows the High label. The dictionary indexer throws KeyNotFoundException
				// for a value without an entry.
				_setDecimalPrecisionMenuItemViewModel.Detail = _decimalPlacesDescription[DecimalPlaces];
			}
		}

		/// <summary>
		/// The informer returns the selected key, and the property is reassigned only when it
		/// differs from the current one. The method is async void so it can be wrapped by a
		/// DelegateCommand.
		/// </summary>
		private async void SetDecimalPlaces()
		{
			EnumDecimalPlaces result = await _informerService.ShowOptionSelection(Resources.settings_select_decimal_places, DecimalPlaces, _decimalPlacesDescription);
			if (DecimalPlaces != result)
			{
				DecimalPlaces = result;
			}
		}

		private string CsvSeparator
		{
			get
			{
				return _csvSeparator;
			}
			set
			{
				SetProperty(ref _csvSeparator, value);
				_setCsvSeparatorMenuItemViewModel.Detail = CsvSeparator;
			}
		}

		private async void SetCsvSeparator()
		{
			// The action sheet returns the pressed button's text. Null or the cancel text means
			// nothing was chosen, so the current separator is kept; otherwise the result is one of
			// the Separators entries.
			string result = await _dialogService.DisplayActionSheetAsync(Resources.settings_select_decimal_places, Resources.dialog_cancel, null, _separators.ToArray());
			if (CsvSeparator != result && result != null && result != Resources.dialog_cancel)
				CsvSeparator = result;
		}

		private byte[] Logo
		{
			get
			{
				return _logo;
			}
			set
			{
				SetProperty(ref _logo, value);
				// HasPicture mirrors whether a logo is present: false for null, true for any byte
				// array.
				if (Logo == null)
				{
					_setLogoMenuItemViewModel.HasPicture = false;
					return;
				}

				_setLogoMenuItemViewModel.HasPicture = true;
			}
		}

		/// <summary>
		/// Passes the current logo to SetLogoPage wrapped in a LogoUi. The page's result comes back
		/// through the else branch of OnNavigatedTo.
		/// </summary>
		private async void SetLogo()
		{
			NavigationParameters parameters = new NavigationParameters();
			LogoUi ui = new LogoUi() { Picture = Logo };
			parameters.Add("logo", ui);
			await NavigationService.FiNavigateAsync("SetLogoPage", parameters);
		}

		private string LogoPosition
		{
			get
			{
				return _logoPosition;
			}
			set
			{
				SetProperty(ref _logoPosition, value);
				_setLogoPositionMenuItemViewModel.Detail = LogoPosition;
			}
		}

		/// <summary>
		/// Same filtering as the separator sheet: a null result, the cancel text or an unchanged
		/// choice leaves LogoPosition as it is.
		/// </summary>
		private async void SetLogoPosition()
		{
			string result = await _dialogService.DisplayActionSheetAsync(Resources.logo_select_alignment,
																		 Resources.dialog_cancel, null,
																		 _logoPositions.ToArray());

			if (LogoPosition != result && result != null && result != Resources.dialog_cancel)

				LogoPosition = result;
		}

		/// <summary>
		/// Handles two arrivals. With ExportSettings, all state is loaded and the switches are
		/// wired. With only a LogoUi, as when returning from the logo page, just the logo is
		/// replaced, and only if that object is present.
		/// </summary>
		public override void OnNavigatedTo(NavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			ExportSettings exportSettings = GetObjectFromNavigationContext<ExportSettings>(parameters);
			LogoUi logoUi = GetObjectFromNavigationContext<LogoUi>(parameters);
			if (exportSettings != null)
			{
				_exportSettings = exportSettings;
				Histogram = _exportSettings.Histogram;
				ValuesWithDetailedDescription = _exportSettings.ValuesWithDetailedDescription;
				SaveOnSdCard = _exportSettings.SaveOnSdCard;
				DecimalPlaces = _exportSettings.DecimalPlaces;
				// A stored "\t" is shown as the Tabulator label so that it matches an entry in
				// Separators. Any other separator, such as ";", is kept as is.
				CsvSeparator = _exportSettings.CsvSeparator == "\t" ? Resources.Tabulator : _exportSettings.CsvSeparator;
				LogoPosition = _exportSettings.LogoPosition;
				Logo = _exportSettings.Logo;
				// Called only after the properties are set, so the switches start from the loaded
				// values.
				InitialState();
				// The callback is read only on this first arrival and kept for every later
				// OnNavigatedFrom.
				_saveAction = GetObjectFromNavigationContext<Action<ExportSettings>>(parameters);
			}
			else
			{
				if (logoUi != null)
				{
					Logo = logoUi.Picture;
				}
			}
		}

		/// <summary>
		/// Runs on every navigation away, including the trip to SetLogoPage, so the callback also
		/// receives the values as they stand at that point.
		/// </summary>
		public override void OnNavigatedFrom(NavigationParameters parameters)
		{
			base.OnNavigatedFrom(parameters);
			if (_exportSettings != null)
			{
				_exportSettings.Histogram = _histogram;
				_exportSettings.ValuesWithDetailedDescription = _valuesWithDetailedDescription;
				_exportSettings.SaveOnSdCard = _saveOnSdCard;
				_exportSettings.DecimalPlaces = _decimalPlaces;
				// Reverses the load conversion: the Tabulator label is saved as "\t", while ";" or
				// "," is saved unchanged.
				_exportSettings.CsvSeparator = _csvSeparator == Resources.Tabulator ? "\t" : _csvSeparator;
				_exportSettings.LogoPosition = LogoPosition;
				_exportSettings.Logo = Logo;
				_saveAction(_exportSettings);
			}
		}
	}
}
