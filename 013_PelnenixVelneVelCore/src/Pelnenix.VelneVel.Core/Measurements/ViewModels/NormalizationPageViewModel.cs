/*
 * Runs a measuring page that first normalizes a probe and, in calibration mode, then records one
 * or two calibration steps against standard values the user enters. Device readings arrive as
 * messages and are collected per channel, both as running statistics and as raw lists. The channel
 * chosen by the active normalization or calibration object supplies the displayed value, and
 * Delete undoes the newest reading in all of these stores together. OK, Skip, Cancel and leaving
 * the page pass the channel means to the algorithm objects and then move to the next step or go
 * back. Before each calibration step a modal page asks for the standard value, and a flag plus a
 * semaphore keep subscriptions and device modes in place while it is open; in calibration mode the
 * existing calibration data item is snapshotted on entry and restored whenever the run is
 * abandoned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    /// <summary>
    /// Prism calls OnNavigatingTo and OnNavigatedFrom around each visit, including the trips to the
    /// standard-value page that InputBox opens, so both hooks must tell those trips apart from real
    /// entry and exit.
    /// </summary>
    public class NormalizationPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly IDeviceManager _deviceManager;
        private readonly IPageDialogService _dialogService;
        private readonly IMessenger _messenger;
        private readonly IVibrationService _vibrationService;
        private readonly IInformerService _informerService;

        /// <summary>
        /// Position of this normalization or calibration in the algorithm tables; it selects names,
        /// materials, the skip flag and the data item at (_index, 0).
        /// </summary>
        private int _index;
        /// <summary>
        /// Number of calibration steps requested through the "Steps" parameter; EndCalibration
        /// handles the values 1 and 2.
        /// </summary>
        private int _steps;
        /// <summary>
        /// Counts steps the calibration accepted (status KalStep or KalEnde); HandleSteps compares
        /// it with _steps to decide whether an unfinished run is being abandoned.
        /// </summary>
        private int _finishedSteps;
        /// <summary>
        /// 0 while normalizing, 1 or 2 during calibration steps; it indexes _calibrationSteps and
        /// decides which algorithm object receives readings.
        /// </summary>
        private int _step;
        /// <summary>
        /// Standard value entered for the current calibration step; NaN means the dialog closed
        /// without a value being saved.
        /// </summary>
        private double _std;
        private AlgosCalibrationData _algosCalibrationData;
        private bool _freeRunningMode;
        private bool _countrateMode;
        private INormalization _normalization;
        private ICalibration _calibration;
        private NormalizationStatus _normalizationStatus;
        private CalibrationStatus _calibrationStatus;

        private ISubscription<NewValuesFromDeviceMessage> _newValuesSubscription;
        private ISubscription<DeviceListChangedMessage> _deviceListChangedSubscription;
        private ISubscription<DeviceConnectedMessage> _deviceConnectedMessage;
        private ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedMessage;
        private ISubscription<MeasuringStateMessage> _measuringStateMessage;

        /// <summary>
        /// Running statistics of raw readings, one per channel; their means are what
        /// EndNormalization and FinishCalibrationStep submit.
        /// </summary>
        private List<StatistikEw> _xValueStatisticList;
        private List<StatistikEw> _xAirValueStatisticList;
        private IList<StatistikEw> _dValueStatisticList;
        /// <summary>
        /// Raw readings per channel in arrival order, kept so Delete can take the newest one back
        /// out of the matching statistic.
        /// </summary>
        private List<List<int>> _xValueList = new List<List<int>>();
        private List<List<int>> _xAirValueList = new List<List<int>>();
        /// <summary>
        /// Displayed values and the channel index each one came from, kept as parallel lists in
        /// arrival order: entry i of one list belongs to entry i of the other.
        /// </summary>
        private IList<double> _dValuesForDelete = new List<double>();
        private List<int> _dIndicesForDelete = new List<int>();
        private IList<CalibrationStep> _calibrationSteps;
        /// <summary>
        /// Starts at zero and can hold at most one count; the standard-value page receives it, and
        /// InputBox waits on it until that page releases it.
        /// </summary>
        private readonly SemaphoreSlim _modalDialogClosedSemaphore = new SemaphoreSlim(0, 1);
        /// <summary>
        /// True while the standard-value page is open; the navigation hooks and the reading handler
        /// skip their step handling while it is set.
        /// </summary>
        bool _isModalDialogActive;
        /// <summary>
        /// Snapshot of the calibration item's coating thicknesses taken on entry, used for dialog
        /// defaults and for restoring the item.
        /// </summary>
        private List<double> _savedCoatingThicknesses = new List<double>();
        /// <summary>
        /// Set after OK so that the OnNavigatedFrom call which follows does not submit or warn a
        /// second time through HandleSteps.
        /// </summary>
        private bool _onOkCalled;
        /// <summary>
        /// "Add" or "Edit"; it decides what Cancel does to the calibration data item.
        /// </summary>
        private string _mode;
        private int _savedSteps;

        private bool _isOkEnabled;
        private bool _isCalibration;
        private string _title;
        private string _displayValue;
        private ImageSource _normalizationImage;
        private string _instruction;
        private string _min;
        private string _max;
        private string _meanValue;
        private string _standardDeviation;
        private int _count;
        private bool _showSkip;
        private string _unit;
        private bool _isConnected;
        private bool _isDisconnected;

        public NormalizationPageViewModel(IDeviceManager deviceManager, INavigationService navigationService, IPageDialogService dialogService, IMessenger messenger, ICalculationService calculationService, IVibrationService vibrationService, IInformerService informerService)
            : base(navigationService)
        {
            _deviceManager = deviceManager;
            _dialogService = dialogService;
            _messenger = messenger;
            _vibrationService = vibrationService;
            _informerService = informerService;
            IsOkEnabled = false;

            // OK can run only while IsOkEnabled is true; ObservesProperty makes Prism re-query
            // that condition each time the property changes.
            OkCommand = new DelegateCommand(OnOk, () => IsOkEnabled).ObservesProperty(() => IsOkEnabled);
            CancelCommand = new DelegateCommand(OnCancel);
            DeleteCommand = new DelegateCommand(OnDelete);
            SkipCommand = new DelegateCommand(OnSkip);
            _isModalDialogActive = false;
            _finishedSteps = 0;
            // Unit text that FillCalibrationSteps inserts into the calibration instructions.
            BaseUnit = BasisMasseinheitHelper.GetUnit(calculationService);
        }

        private string BaseUnit { get; }

        /// <summary>
        /// Runs on first entry and again on return from the standard-value page; only a navigation
        /// that is not a back navigation reads parameters and starts a new run.
        /// </summary>
        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            try
            {
                base.OnNavigatingTo(parameters);
                UpdateIsConnectedProperty();

                // Without a connected device the page goes straight to the main menu and sets
                // nothing up.
                if (!_deviceManager.IsConnected)
                {
                    NavigationService.FiNavigateAsync("MainMenuPage");
                    return;
                }

                // Device modes and subscriptions stay active during the standard-value dialog, so
                // they are set up only when no dialog is open. The previous count-rate and
                // free-running modes are stored so OnNavigatedFrom can put them back.
                if (!_isModalDialogActive)
                {
                    if (_deviceManager.CurrentDevice != null)
                    {
                        _countrateMode = _deviceManager.CurrentDevice.CountrateMode;
                        _deviceManager.CurrentDevice.CountrateMode = true;
                        _freeRunningMode = _deviceManager.CurrentDevice.FreerunningMode;
                        _deviceManager.CurrentDevice.FreerunningMode = false;
                    }


                    _deviceListChangedSubscription = _messenger.Subscribe<DeviceListChangedMessage>(OnDeviceListChangedMessage, true);
                    _deviceConnectedMessage = _messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage, true);
                    _deviceDisconnectedMessage = _messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage, true);
                    _newValuesSubscription = _messenger.Subscribe<NewValuesFromDeviceMessage>(OnNewValuesFromDevice, true);
                    _measuringStateMessage = _messenger.Subscribe<MeasuringStateMessage>(OnMeasuringStateMessage, true);
                }

                // A back navigation returns to a run already in progress, so state below is
                // rebuilt only on a fresh visit.
                if (!NavigationServiceExtensions.IsBackNav(parameters))
                {
                    _isCalibration = this.GetObjectFromNavigationContext<bool>(parameters);

                    _calibration = this.GetObjectFromNavigationContext<ICalibration>(parameters);
                    _normalization = this.GetObjectFromNavigationContext<INormalization>(parameters);
                    _algosCalibrationData = this.GetObjectFromNavigationContext<AlgosCalibrationData>(parameters);

                    if (parameters.ContainsKey("Index"))
                    {
                        _index = parameters.GetValue<int>("Index");
                    }

                    if (parameters.ContainsKey("Steps"))
                    {
                        _steps = parameters.GetValue<int>("Steps");
                    }

                    if (parameters.ContainsKey("Mode"))
                    {
                        _mode = parameters.GetValue<string>("Mode");
                    }

                    // The existing item is snapshotted before being replaced with an empty one
                    // sized to _steps, so Cancel, Skip or a failing step can put the snapshot
                    // back.
                    if (IsCalibration)
                    {
                        SaveStepsAndCoatingThicknesses();

                        if (_algosCalibrationData.GetCalibrationItem(_index, 0) != null)
                        {
                            _algosCalibrationData.RemoveAlgosCalibrationDataItem(_index, 0);
                        }

                        _algosCalibrationData.AddAlgosCalibrationDataItem(_index, 0, new AlgosCalibrationDataItem(_steps));
                    }

                    _onOkCalled = false;
                    ShowSkip = false;
                    // FillCalibrationSteps builds the prompts and starts normalization, and
                    // InitializeFirstStep reads _calibrationSteps[0], so it has to come after.
                    CreateStatisticLists();
                    FillCalibrationSteps();
                    InitializeFirstStep();
                }
            }
            catch(Exception ex)
            {
                string error = ex.Message;
                throw;
            }
            
        }

        /// <summary>
        /// Also runs when the standard-value page opens; HandleSteps and the cleanup below both
        /// check _isModalDialogActive for that case.
        /// </summary>
        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            try
            {
                base.OnNavigatedFrom(parameters);

                // Leaving by any route other than OK either submits or abandons the current step;
                // see HandleSteps.
                HandleSteps();

                if (!_isModalDialogActive)
                {
                    if (_deviceManager.CurrentDevice != null)
                    {
                        _deviceManager.CurrentDevice.FreerunningMode = _freeRunningMode;
                        _deviceManager.CurrentDevice.CountrateMode = _countrateMode;
                    }

                    _messenger.UnSubscribe<DeviceListChangedMessage>(_deviceListChangedSubscription);
                    _messenger.UnSubscribe<DeviceConnectedMessage>(_deviceConnectedMessage);
                    _messenger.UnSubscribe<DeviceDisconnectedMessage>(_deviceDisconnectedMessage);
                    _messenger.UnSubscribe<NewValuesFromDeviceMessage>(_newValuesSubscription);
                    _messenger.UnSubscribe<MeasuringStateMessage>(_measuringStateMessage);
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message;
                throw;
            }
        }

        public bool IsOkEnabled
        {
            get { return _isOkEnabled; }
            set { SetProperty(ref _isOkEnabled, value); }
        }

        private bool IsCalibration
        {
            get { return _isCalibration; }
        }

        private bool IsNormalization
        {
            get { return !_isCalibration; }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string DisplayValue
        {
            get { return _displayValue; }
            set { SetProperty(ref _displayValue, value); }
        }

        public ImageSource NormalizationImage
        {
            get { return _normalizationImage; }
            set { SetProperty(ref _normalizationImage, value); }
        }

        public string Instruction
        {
            get { return _instruction; }
            set { SetProperty(ref _instruction, value); }
        }

        public string Min
        {
            get { return _min; }
            set { SetProperty(ref _min, value); }
        }

        public string Max
        {
            get { return _max; }
            set { SetProperty(ref _max, value); }
        }

        public string MeanValue
        {
            get { return _meanValue; }
            set { SetProperty(ref _meanValue, value); }
        }

        public string StandardDeviation
        {
            get { return _standardDeviation; }
            set { SetProperty(ref _standardDeviation, value); }
        }

        public int Count
        {
            get { return _count; }
            set { SetProperty(ref _count, value); }
        }

        public bool ShowSkip
        {
            get { return _showSkip; }
            set { SetProperty(ref _showSkip, value); }
        }

        public string Unit
        {
            get { return _unit; }
            private set { SetProperty(ref _unit, value); }
        }

        #region OkCommand

        public ICommand OkCommand { get; }

        /// <summary>
        /// A normalization run submits and goes back at once. A calibration run goes through
        /// EndCalibration, which may open the next standard-value dialog instead of leaving.
        /// </summary>
        private void OnOk()
        {
            try
            {
                if (IsNormalization)
                {
                    EndNormalization();
                    NavigationService.FiNavigateBackAsync();
                }

                if (IsCalibration)
                {
                    EndCalibration();
                }

                // Marks the visit as finished so the OnNavigatedFrom call that follows skips
                // HandleSteps.
                _onOkCalled = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion


        #region CancelCommand

        public ICommand CancelCommand { get; }

        /// <summary>
        /// Ends the active algorithm and goes back. In Add mode the item created on entry is
        /// dropped; in Edit mode the snapshot is put back; any other mode leaves the item as it is.
        /// </summary>
        private void OnCancel()
        {
            if (IsNormalization)
            {
                _normalization.End();
            }

            if (IsCalibration)
            {
                if (_mode == "Add")
                {
                    _algosCalibrationData.RemoveAlgosCalibrationDataItem(_index, 0);
                }
                else if (_mode == "Edit")
                {
                    RestoreStepsAndCoatingThicknesses();
                }

                _calibration.End();
            }

            NavigationService.FiNavigateBackAsync();
        }

        #endregion


        #region DeleteCommand

        public ICommand DeleteCommand { get; }

        /// <summary>
        /// DeleteMw must run before RemoveLastValues because it reads the newest raw reading of
        /// each channel to take it out of the statistics. DeleteLastDValue must run before
        /// UpdateDisplay because it relies on the newest displayed value still being in
        /// _dValuesForDelete.
        /// </summary>
        private void OnDelete()
        {
            try
            {
                DeleteMw(_xValueStatisticList, _xValueList);
                DeleteMw(_xAirValueStatisticList, _xAirValueList);
                RemoveLastValues(_xValueList);
                RemoveLastValues(_xAirValueList);
                DeleteLastDValue();

                UpdateDisplay();

                // The guard keeps Count from going negative when Delete is pressed with nothing
                // recorded.
                if (Count > 0)
                {
                    Count--;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Drops the newest displayed value. When none remain, the display goes back to dashes, the
        /// active algorithm's check is reset and OK is disabled. Otherwise one summary is rebuilt
        /// over all remaining values, whatever their channel, and the newest value is shown.
        /// </summary>
        private void UpdateDisplay()
        {
            if (_dValuesForDelete.Count > 0)
            {
                _dValuesForDelete.RemoveAt(_dValuesForDelete.Count - 1);
            }

            if (_dValuesForDelete.Count == 0)
            {
                ShowStartValues();

                if (_step == 0)
                {
                    _normalization.ResetCheck();
                }
                else
                {
                    _calibration.ResetCheck();
                }
                IsOkEnabled = false;
            }
            else
            {
                StatistikEw statistikEw = new StatistikEw();
                foreach (double val in _dValuesForDelete)
                {
                    statistikEw.AddMw(val);
                }

                DisplayValues(_dValuesForDelete[_dValuesForDelete.Count - 1], statistikEw);
            }
        }

        /// <summary>
        /// Pops the newest channel index and rebuilds that channel's statistic from the earlier
        /// values with the same index. Example: indices [0,1,0] with values [a,b,c]; index 0 is
        /// popped, the loop runs over the remaining indices [0,1] and adds only a, so channel 0
        /// holds {a}. Value c is left out because the loop stops at the shortened index count.
        /// </summary>
        private void DeleteLastDValue()
        {
            if (_dIndicesForDelete.Count == 0)
            {
                return;
            }

            int index = _dIndicesForDelete[_dIndicesForDelete.Count - 1];
            _dIndicesForDelete.RemoveAt(_dIndicesForDelete.Count - 1);

            StatistikEw statistikEw = new StatistikEw();
            for (int i = 0; i < _dIndicesForDelete.Count; i++)
            {
                if (_dIndicesForDelete[i] == index)
                {
                    statistikEw.AddMw(_dValuesForDelete[i]);
                }
            }

            _dValueStatisticList[index] = statistikEw;
        }

        /// <summary>
        /// Drops the newest raw reading of every channel; null or empty channels are skipped.
        /// </summary>
        private void RemoveLastValues(List<List<int>> valueList)
        {
            for (int i = 0; i < valueList.Count; i++)
            {
                if (valueList[i] != null)
                {
                    if (valueList[i].Count > 0)
                    {
                        valueList[i].RemoveAt(valueList[i].Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Takes each channel's newest raw reading out of its statistic; an empty raw list gives 0
        /// through LastOrDefault. srcList must have at least as many entries as statisticList,
        /// which the trimming in OnNewValuesFromDevice keeps true.
        /// </summary>
        private void DeleteMw(IList<StatistikEw> statisticList, List<List<int>> srcList)
        {
            for (int i = 0; i < statisticList.Count; i++)
            {
                int lastValue = srcList[i].LastOrDefault();
                statisticList[i].DeleteMw(lastValue);
            }
        }

        #endregion


        #region SkipCommand

        public ICommand SkipCommand { get; }

        /// <summary>
        /// Ends normalization without submitting its readings and goes straight to the first
        /// calibration step. If that step reports an error with a negative code, the snapshot is
        /// restored and the page is left. Skip is offered only when FillCalibrationSteps finds this
        /// index already normalized.
        /// </summary>
        private void OnSkip()
        {
            _normalization.End();

            if (!DoFirstCalibrationStep())
            {
                _calibration.End();

                if (IsCalibration)
                {
                    RestoreStepsAndCoatingThicknesses();
                }

                NavigationService.FiNavigateBackAsync();
            }
        }

        #endregion


        #region IsConnected

        public bool IsConnected
        {
            get { return _isConnected; }
            // Keeps IsDisconnected as the exact inverse so views can bind to either.
            private set
            {
                SetProperty(ref _isConnected, value);
                IsDisconnected = !_isConnected;
            }
        }

        public bool IsDisconnected
        {
            get { return _isDisconnected; }
            private set { SetProperty(ref _isDisconnected, value); }
        }

        private void UpdateIsConnectedProperty()
        {
            // A missing device manager counts as disconnected.
            IsConnected = _deviceManager?.IsConnected ?? false;
        }
        #endregion

        /// <summary>
        /// Runs when the page is left by any route other than OK or the standard-value dialog. At
        /// step 0, recorded readings are still submitted as a normalization; with none,
        /// normalization is just ended, and a calibration run then restores its snapshot and warns
        /// it was not saved. At a later step, an unfinished run with no readings is abandoned with
        /// the same warning, and every other case goes to FinishStep.
        /// </summary>
        private void HandleSteps()
        {
            if (!_onOkCalled && !_isModalDialogActive)
            {
                if (_step == 0)
                {
                    if (Count > 0)
                    {
                        EndNormalization();
                    }
                    else
                    {
                        _normalization.End();
                    }

                    if (IsCalibration)
                    {
                        RestoreStepsAndCoatingThicknesses();
                        WarningCalibrationNotSaved();
                    }
                }
                else
                {
                    if (_finishedSteps < _steps && Count == 0)
                    {
                        if (IsCalibration)
                        {
                            RestoreStepsAndCoatingThicknesses();
                        }

                        _calibration.End();
                        WarningCalibrationNotSaved();
                    }
                    else
                    {
                        FinishStep();
                    }
                }
            }
        }

        /// <summary>
        /// With readings, the current step is submitted and a failing result ends calibration and
        /// restores the snapshot. With none, calibration is ended and a no-input warning is shown.
        /// </summary>
        private void FinishStep()
        {
            if (Count > 0)
            {
                if (!FinishCalibrationStep())
                {
                    _calibration.End();

                    if (IsCalibration)
                    {
                        RestoreStepsAndCoatingThicknesses();
                    }
                }
            }
            else
            {
                _calibration.End();

                WarningCalibrationNoInput();
            }
        }

        /// <summary>
        /// Default offered in the dialog: the saved thickness at position step-1 if the snapshot is
        /// long enough, otherwise 10 times the step. Example: one saved thickness of 25 gives 25
        /// for step 1 and 20 for step 2. The step must be at least 1.
        /// </summary>
        private double GetInitialCoatingThickness(int step)
        {
            if (_savedCoatingThicknesses.Count >= step)
            {
                return _savedCoatingThicknesses[step - 1];
            }

            return 10 * step;
        }

        /// <summary>
        /// Being async void, this hands control back to its caller once the dialog wait begins, so
        /// DoFirstCalibrationStep goes on to start the calibration before the value is known.
        /// InitializeStep applies the value later; a NaN result leaves the page instead.
        /// </summary>
        private async void BeforeCalibrationStep(int step)
        {
            try
            {
                _step = step;
                double initialCoatingThickness = GetInitialCoatingThickness(step);
                _std = await InputBox(NavigationService, initialCoatingThickness);

                if (double.IsNaN(_std))
                {
                    await NavigationService.FiNavigateBackAsync();
                    return;
                }

                InitializeStep(step, _std);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the dialog for step 1, then starts calibration for _index and _steps. When Start
        /// answers KalGetKal, Next is called once with two zero pairs and standard 0.0. It returns
        /// false only when an error is reported whose code is negative.
        /// </summary>
        private bool DoFirstCalibrationStep()
        {
            try
            {
                BeforeCalibrationStep(1);

                _calibrationStatus = _calibration.Start(_index, _steps);

                if (_calibrationStatus == CalibrationStatus.KalError)
                {
                    return HandleKalError();
                }
                else if (_calibrationStatus == CalibrationStatus.KalGetKal)
                {
                    List<Tuple<double, double>> xValues = new List<Tuple<double, double>>() { Tuple.Create(0.0, 0.0), Tuple.Create(0.0, 0.0) };

                    _calibrationStatus = _calibration.Next(xValues, 0.0, 0.0, _index, _steps, false);

                    if (_calibrationStatus == CalibrationStatus.KalError)
                    {
                        return HandleKalError();
                    }
                }

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the calibration's error code, shows its text, and turns it into continue or abort
        /// through KalErrorToBool.
        /// </summary>
        private bool HandleKalError() 
        {
            KalError kalError = _calibration.ErrorCode();
            ShowKalError(kalError);

            return KalErrorToBool(kalError);
        }

        /// <summary>
        /// KALERROR_OK shows nothing, the point-cloud code shows a warning, and every other code
        /// shows an error.
        /// </summary>
        private void ShowKalError(KalError kalError)
        {
            if (kalError == KalError.KALERROR_OK)
            {
                return;
            }

            string text = GetErrorText(kalError);

            if (kalError == KalError.KALERROR_PUNKTWOLKE)
            {
                _informerService.ShowWarning(text, null, true);
            }
            else
            {
                _informerService.ShowError(text, null, true);
            }
        }

        /// <summary>
        /// Averages each channel that got at least one reading, pairs x and air means by position,
        /// and passes them with standard _std to Next. KalStep and KalEnde count as finished steps,
        /// and KalEnde also ends calibration. Any other non-error status leaves the counter alone
        /// and returns true.
        /// </summary>
        private bool FinishCalibrationStep()
        {
            // Empty channels are dropped before pairing, so a pair's position is its position
            // among non-empty channels, not its original channel number.
            List<StatistikEw> xValueList = _xValueStatisticList.Where(s => s.GetAnzahl() > 0).ToList();
            List<StatistikEw> xAirValueList = _xAirValueStatisticList.Where(s => s.GetAnzahl() > 0).ToList();

            List<double> xValues = xValueList.Select(t => t.GetMittelwert()).ToList();
            List<double> xAirValues = xAirValueList.Select(t => t.GetMittelwert()).ToList();
            List<Tuple<double, double>> tupleList = ConvertToTupleList(xValues, xAirValues);

            _calibrationStatus = _calibration.Next(tupleList, _std, 0.0, _index, _steps, false);

            if (_calibrationStatus == CalibrationStatus.KalError)
            {
                return HandleKalError();
            }
            else if (_calibrationStatus == CalibrationStatus.KalEnde)
            {
                _calibration.End();
                _finishedSteps++;
            }
            else if (_calibrationStatus == CalibrationStatus.KalStep)
            {
                _finishedSteps++;
            }

            return true;
        }

        /// <summary>
        /// Codes with a numeric value of zero or more let the run continue; negative codes make
        /// callers end calibration and restore the snapshot.
        /// </summary>
        private bool KalErrorToBool(KalError error)
        {
            return (int)error >= 0;
        }

        /// <summary>
        /// OK handler for calibration runs, chosen by _step. Step 0 submits normalization and opens
        /// step 1. Step 1 submits, then leaves in a one-step run or asks for the second standard in
        /// a two-step run. Step 2 submits only in a two-step run and then always leaves. A failing
        /// submit at step 0 or 1 restores the snapshot and leaves.
        /// </summary>
        private void EndCalibration()
        {
            try
            {
                if (_step == 0)
                {
                    EndNormalization();

                    if (!DoFirstCalibrationStep())
                    {
                        _calibration.End();

                        if (IsCalibration)
                        {
                            RestoreStepsAndCoatingThicknesses();
                        }

                        NavigationService.FiNavigateBackAsync();
                    }
                }
                else if (_step == 1)
                {
                    if (!FinishCalibrationStep())
                    {
                        _calibration.End();

                        if (IsCalibration)
                        {
                            RestoreStepsAndCoatingThicknesses();
                        }

                        NavigationService.FiNavigateBackAsync();
                        return;
                    }

                    if (_steps == 1)
                    {
                        NavigationService.FiNavigateBackAsync();
                    }
                    else if (_steps == 2)
                    {
                        BeforeCalibrationStep(2);
                    }
                }
                else if (_step == 2)
                {
                    if (_steps == 2)
                    {
                        if (!FinishCalibrationStep())
                        {
                            _calibration.End();

                            if (IsCalibration)
                            {
                                RestoreStepsAndCoatingThicknesses();
                            }
                        }
                    }

                    NavigationService.FiNavigateBackAsync();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same averaging and pairing as FinishCalibrationStep, sent to the normalization with 0.0;
        /// normalization is ended only when it reports NormEnde. Example: x means [100,200,300] and
        /// air means [50,60] give two pairs, (100,50) and (200,60).
        /// </summary>
        private void EndNormalization()
        {
            List<StatistikEw> xValueList = _xValueStatisticList.Where(s => s.GetAnzahl() > 0).ToList();
            List<StatistikEw> xAirValueList = _xAirValueStatisticList.Where(s => s.GetAnzahl() > 0).ToList();

            List<double> xValues = xValueList.Select(t => t.GetMittelwert()).ToList();
            List<double> xAirValues = xAirValueList.Select(t => t.GetMittelwert()).ToList();
            List<Tuple<double, double>> tupleList = ConvertToTupleList(xValues, xAirValues);

            if (_normalization != null)
            {
                _normalizationStatus = _normalization.Next(tupleList, 0.0);
            }

            if (_normalization != null && _normalizationStatus == NormalizationStatus.NormEnde)
            {
                _normalization.End();
            }
        }

        /// <summary>
        /// Pairs values by position and stops at the end of the shorter list.
        /// </summary>
        private List<Tuple<double, double>> ConvertToTupleList(IList<double> xValues, IList<double> xAirValues)
        {
            List<Tuple<double, double>> tupleList = new List<Tuple<double, double>>();

            for (int i = 0; i < xValues.Count() && i < xAirValues.Count(); i++)
            {
                tupleList.Add(new Tuple<double, double>(xValues[i], xAirValues[i]));
            }
            return tupleList;
        }

        /// <summary>
        /// Builds the given number of fresh, empty statistics.
        /// </summary>
        private List<StatistikEw> CreateStatisticList(int size)
        {
            List<StatistikEw> statisticList = new List<StatistikEw>(size);
            for (int i = 0; i < size; i++)
            {
                statisticList.Add(new StatistikEw());
            }

            return statisticList;
        }

        /// <summary>
        /// Shows the step 0 normalization prompt with empty values, and resets the counter and OK
        /// for a new run.
        /// </summary>
        private void InitializeFirstStep()
        {
            Count = 0;
            ShowStartValues();
            Title = _calibrationSteps[0].Title;
            Instruction = _calibrationSteps[0].DownInstruction;
            NormalizationImage = _calibrationSteps[0].DownImage;
            IsOkEnabled = false;
            _onOkCalled = false;
        }

        /// <summary>
        /// Called once the standard value is known. It clears every reading of the previous step,
        /// adds std to the item's coating thicknesses, and fills the title's placeholders with step
        /// and _steps and the instruction's with std. Example: step 2 of 2 turns "{0}" and "{1}" in
        /// the title into 2 and 2.
        /// </summary>
        private void InitializeStep(int step, double std)
        {
            Count = 0;
            ShowStartValues();
            // The raw lists must be emptied here because CreateStatisticLists appends five new
            // entries instead of replacing them.
            _xValueList.Clear();
            _xAirValueList.Clear();
            CreateStatisticLists();
            _dValuesForDelete.Clear();
            _dIndicesForDelete.Clear();

            _algosCalibrationData.GetCalibrationItem(_index, 0).AddCoatingThickness(std);

            Title = string.Format(_calibrationSteps[step].Title, step, _steps);
            Instruction = string.Format(_calibrationSteps[step].DownInstruction, std);
            NormalizationImage = _calibrationSteps[step].DownImage;
            IsOkEnabled = false;
            ShowSkip = false;
            _onOkCalled = false;
        }

        /// <summary>
        /// Five slots for each list; incoming readings may trim them to the device's channel count.
        /// The statistic lists are replaced, while the raw lists are appended to.
        /// </summary>
        private void CreateStatisticLists()
        {
            _xValueStatisticList = CreateStatisticList(5);
            _xAirValueStatisticList = CreateStatisticList(5);
            _dValueStatisticList = CreateStatisticList(5);

            for (int i = 0; i < 5; i++)
            {
                _xValueList.Add(new List<int>());
            }

            for (int i = 0; i < 5; i++)
            {
                _xAirValueList.Add(new List<int>());
            }
        }

        private void ShowStartValues()
        {
            DisplayValue = "---";
            Min = "---";
            Max = "---";
            MeanValue = "---";
            StandardDeviation = "---";
            Unit = "";
        }

        /// <summary>
        /// All figures are shown with two decimals; the unit shown here is fixed to μm.
        /// </summary>
        private void DisplayValues(double dValue, StatistikEw statistikEw)
        {
            DisplayValue = string.Format("{0:0.00}", dValue);
            double min = statistikEw.GetMin();
            Min = string.Format("{0:0.00}", min);
            double max = statistikEw.GetMax();
            Max = string.Format("{0:0.00}", max);
            double mittelwert = statistikEw.GetMittelwert();
            MeanValue = string.Format("{0:0.00}", mittelwert);
            double standardabweichung = statistikEw.GetStdAbw();
            StandardDeviation = string.Format("{0:0.00}", standardabweichung);
            Unit = "μm";
        }

        /// <summary>
        /// Builds the prompts indexed by _step and starts normalization. Calibration mode builds
        /// three: step 0 for normalization with its first material, and steps 1 and 2 with the
        /// calibration materials at positions 1 and 2. Their titles and down instructions keep
        /// "{0}" and "{1}" as literal text, so InitializeStep and OnMeasuringStateMessage can
        /// format in the step number, step count and standard value later. Normalization mode
        /// builds only step 0, using an empty material name when the list is empty.
        /// </summary>
        private void FillCalibrationSteps()
        {
            _calibrationSteps = new List<CalibrationStep>();

            if (IsCalibration)
            {
                AlgosRsKalInfo kalInfo = new AlgosRsKalInfo();
                _calibration.GetInfo(out kalInfo);
                string calibrationName = kalInfo.NameOfCalibration.ToList()[_index];
                string calibrationTitle = Resources.calibration_act_title;
                List<string> materialNames = kalInfo.MaterialOfCalibrationSteps.ToList()[_index].ToList();

                AlgoSRS_NormInfo normInfo = new AlgoSRS_NormInfo();
                _normalization.GetInfo(out normInfo);
                string normalizationName = normInfo.NameOfNormalization.ToList()[_index];
                string normalizationTitle = Resources.normalization_act_title;
                List<string> normMaterialNames = normInfo.MaterialOfNormalizationSteps.ToList()[_index].ToList();

                // Normierung
                var step0 = new CalibrationStep();
                step0.Title = normalizationTitle + " " + normalizationName;
                step0.DownInstruction = string.Format(Resources.normalization_go_down_instruction, normMaterialNames[0]);
                step0.UpInstruction = string.Format(Resources.normalization_go_up_instruction, normMaterialNames[0]);
                step0.DownImage = GlobalImages.NormalizationImage;
                step0.UpImage = GlobalImages.NormalizationGoUpImage;
                _calibrationSteps.Add(step0);

                // Step1
                var step1 = new CalibrationStep();
                step1.Title = string.Format(Resources.calibrationaddoredit_act_title, calibrationTitle, calibrationName, "{0}", "{1}");
                step1.DownInstruction = string.Format(Resources.calibration_go_down_instruction, materialNames[1], "{0}", BaseUnit);
                step1.UpInstruction = string.Format(Resources.calibration_go_up_instruction, materialNames[1]);
                step1.DownImage = GlobalImages.CalibrationGoDownImage;
                step1.UpImage = GlobalImages.CalibrationGoUpImage;
                _calibrationSteps.Add(step1);

                // Step2
                var step2 = new CalibrationStep();
                step2.Title = string.Format(Resources.calibrationaddoredit_act_title, calibrationTitle, calibrationName, "{0}", "{1}");
                step2.DownInstruction = string.Format(Resources.calibration_go_down_instruction, materialNames[2], "{0}", BaseUnit);
                step2.UpInstruction = string.Format(Resources.calibration_go_up_instruction, materialNames[2]);
                step2.DownImage = GlobalImages.CalibrationGoDownImage;
                step2.UpImage = GlobalImages.CalibrationGoUpImage;
                _calibrationSteps.Add(step2);

                // Every run starts at step 0 with no standard value entered.
                _std = 0.0;
                _step = 0;
                // Skip is offered when the normalization table marks this index as already
                // normalized.
                ShowSkip = normInfo.bIsNormiert[_index];
                _normalizationStatus = _normalization.Start(_index);
            }

            if (IsNormalization)
            {
                AlgoSRS_NormInfo normInfo = new AlgoSRS_NormInfo();
                _normalization.GetInfo(out normInfo);
                string normalizationName = normInfo.NameOfNormalization.ToList()[_index];
                string normalizationTitle = Resources.normalization_act_title;
                IEnumerable<string> normMaterialNames = normInfo.MaterialOfNormalizationSteps.ToList()[_index];
                IList<string> materials = normMaterialNames as IList<string> ?? normMaterialNames.ToList();
                string normalizationMaterialName = normMaterialNames != null && materials.Any() ? materials.ToList()[0] : "";

                var step0 = new CalibrationStep();
                step0.Title = normalizationTitle + " " + normalizationName;
                step0.DownInstruction = string.Format(Resources.normalization_go_down_instruction, normalizationMaterialName);
                step0.UpInstruction = string.Format(Resources.normalization_go_up_instruction, normalizationMaterialName);
                step0.DownImage = GlobalImages.NormalizationImage;
                step0.UpImage = GlobalImages.NormalizationGoUpImage;
                _calibrationSteps.Add(step0);

                _step = 0;
                _normalizationStatus = _normalization.Start(_index);
            }
        }

        /// <summary>
        /// The alert is started without awaiting, so the caller carries on while it is shown.
        /// </summary>
        private void WarningCalibrationNotSaved()
        {
            _dialogService.DisplayAlertAsync(Resources.all_warning, Resources.calibrationsave_warning_not_saved, Resources.ok);
        }

        private void WarningCalibrationNoInput()
        {
            _dialogService.DisplayAlertAsync(Resources.all_warning, Resources.calibrationsave_warning_no_input, Resources.ok);
        }

        /// <summary>
        /// Copies the current item's step count and thicknesses; with no item, the snapshot holds 0
        /// steps and no thicknesses.
        /// </summary>
        private void SaveStepsAndCoatingThicknesses()
        {
            AlgosCalibrationDataItem algosCalibrationDataItem = _algosCalibrationData.GetCalibrationItem(_index, 0);

            _savedSteps = algosCalibrationDataItem?.Steps ?? 0;

            _savedCoatingThicknesses.Clear();

            if (algosCalibrationDataItem != null)
            {
                foreach (double coatingThickness in algosCalibrationDataItem.CoatingThicknesses)
                {
                    _savedCoatingThicknesses.Add(coatingThickness);
                }
            }
        }

        /// <summary>
        /// Replaces whatever item sits at (_index, 0) with one rebuilt from the snapshot.
        /// </summary>
        private void RestoreStepsAndCoatingThicknesses()
        {
            _algosCalibrationData.RemoveAlgosCalibrationDataItem(_index, 0);
            AlgosCalibrationDataItem algosCalibrationDataItem = new AlgosCalibrationDataItem(_savedSteps);

            foreach (var coatingThickness in _savedCoatingThicknesses)
            {
                algosCalibrationDataItem.AddCoatingThickness(coatingThickness);
            }

            _algosCalibrationData.AddAlgosCalibrationDataItem(_index, 0, algosCalibrationDataItem);
        }

        /// <summary>
        /// Four codes have their own text; any other code gets the unknown-error text.
        /// </summary>
        private string GetErrorText(KalError error)
        {
            if (error == KalError.KALERROR_PUNKTWOLKE)
            {
                return Resources.calibrationaddoredit_act_warning_pointcloud;
            }
            if (error == KalError.KALERROR_STETIGKEIT)
            {
                return Resources.calibrationaddoredit_act_error_continuity;
            }
            if (error == KalError.KALERROR_GROSS)
            {
                return Resources.calibrationaddoredit_act_error_big;
            }
            if (error == KalError.KALERROR_KLEIN)
            {
                return Resources.calibrationaddoredit_act_error_small;
            }

            return Resources.calibrationaddoredit_act_error_unknown;
        }

        private void OnDeviceListChangedMessage(DeviceListChangedMessage message)
        {
            UpdateIsConnectedProperty();
        }

        /// <summary>
        /// Readings are ignored while the dialog is open. Each reading vibrates the device, trims
        /// slots to its channel count, and adds each channel's raw value to its statistic and raw
        /// list. It then asks the normalization (step 0) or the calibration (later steps) which
        /// channel supplies the displayed value.
        /// </summary>
        private void OnNewValuesFromDevice(NewValuesFromDeviceMessage msg)
        {
            if (_isModalDialogActive)
            {
                return;
            }

            _vibrationService.Vibrate(100);

            if (_normalizationStatus == NormalizationStatus.NormEnde && _normalizationStatus == NormalizationStatus.NormError &&
           _calibrationStatus == CalibrationStatus.KalEnde && _calibrationStatus == CalibrationStatus.KalError)
            {
                return;
            }

            List<int> xValues = msg.XValues.ToList();
            List<int> xAirValues = msg.XAirValues.ToList();
            // Slots are only removed here, never added back, so a reading must carry no more
            // channels than slots remain. Example: five slots and a two-channel reading remove
            // slots 2 to 4, and later readings fill slots 0 and 1.
            RemoveUnusedLists(xValues, _xValueList);
            RemoveUnusedLists(xAirValues, _xAirValueList);
            RemoveUnusedStatisticLists(xValues, _xValueStatisticList);
            RemoveUnusedStatisticLists(xAirValues, _xAirValueStatisticList);

            AddMwToLists(xValues, _xValueStatisticList, _xValueList);
            AddMwToLists(xAirValues, _xAirValueStatisticList, _xAirValueList);

            List<Tuple<double, double>> tupleList = ConvertToTupleList(xValues.ConvertAll(x => (double)x), xAirValues.ConvertAll(x => (double)x));

            if (_step == 0 && _normalization != null)
            {
                // At step 0 the normalization also checks the pairs before the display values are
                // computed.
                _normalization.Check(tupleList, _index);

                int index;
                List<double> dValueList = _normalization.CalcDisplayValues(xValues, xAirValues, out index).ToList();

                // A negative index means no channel matched, which is reported as wrong material;
                // only the raw statistics keep that reading.
                if (index >= 0)
                {
                    double dValue = dValueList[index];
                    _dValueStatisticList[index].AddMw(dValue);
                    // Each shown value is recorded with its channel so Delete can undo it.
                    _dValuesForDelete.Add(dValue);
                    _dIndicesForDelete.Add(index);
                    DisplayValues(dValue, _dValueStatisticList[index]);
                    ActionFinished(true);
                }
                else
                {
                    ActionFinished(false);
                }
            }
            else if (_calibration != null)
            {
                int index;
                List<double> dValueList = _calibration.CalcDisplayValues(xValues, xAirValues, out index).ToList();

                if (index >= 0)
                {
                    double dValue = dValueList[index];
                    _dValueStatisticList[index].AddMw(dValue);
                    _dValuesForDelete.Add(dValue);
                    _dIndicesForDelete.Add(index);
                    DisplayValues(dValue, _dValueStatisticList[index]);
                    ActionFinished(true);
                }
                else
                {
                    ActionFinished(false);
                }
            }
        }

        /// <summary>
        /// On success, switches to the step's up image and instruction, counts the reading and
        /// enables OK; on failure only an error is shown.
        /// </summary>
        private void ActionFinished(bool success)
        {
            if (success)
            {
                NormalizationImage = _calibrationSteps[_step].UpImage;
                Instruction = _calibrationSteps[_step].UpInstruction;
                Count++;
                IsOkEnabled = true;
            }
            else
            {
                _informerService.ShowError(Resources.calibrationaddoredit_act_wrong_material, null, true);
            }
        }

        private void RemoveUnusedLists(List<int> xValues, List<List<int>> valueList)
        {
            int diff = valueList.Count - xValues.Count;
            if (valueList.Count > xValues.Count)
            {
                valueList.RemoveRange(xValues.Count, diff);
            }
        }

        private void RemoveUnusedStatisticLists(List<int> xValues, List<StatistikEw> statisticList)
        {
            int diff = statisticList.Count - xValues.Count;
            if (statisticList.Count > xValues.Count)
            {
                statisticList.RemoveRange(xValues.Count, diff);
            }
        }

        private void AddMwToLists(List<int> xValues, IList<StatistikEw> statisticList, List<List<int>> valueList)
        {
            for (int i = 0; i < xValues.Count; i++)
            {
                statisticList[i].AddMw(xValues[i]);
                valueList[i].Add(xValues[i]);
            }
        }

        private void OnDeviceConnectedMessage(DeviceConnectedMessage message)
        {
            UpdateIsConnectedProperty();
        }

        /// <summary>
        /// A disconnect sends the page to the main menu, which in turn runs OnNavigatedFrom.
        /// </summary>
        private void OnDeviceDisconnectedMessage(DeviceDisconnectedMessage message)
        {
            UpdateIsConnectedProperty();
            NavigationService.FiNavigateAsync("MainMenuPage");
        }

        /// <summary>
        /// When the device reports Air, the prompt goes back to the step's down image and
        /// instruction, with _std formatted in for calibration steps.
        /// </summary>
        private void OnMeasuringStateMessage(MeasuringStateMessage measuringStateMessage)
        {
            if (measuringStateMessage.MeasurementState == MeasurementState.Air)
            {
                if (_step == 0)
                {
                    NormalizationImage = _calibrationSteps[0].DownImage;
                    Instruction = _calibrationSteps[0].DownInstruction;
                }
                else
                {
                    NormalizationImage = _calibrationSteps[_step].DownImage;
                    Instruction = string.Format(_calibrationSteps[_step].DownInstruction, _std);
                }
            }
        }

        /// <summary>
        /// Sets the dialog flag, opens the standard-value page with the initial value, the
        /// semaphore and a callback that stores the value, then waits until the semaphore is
        /// released. If the callback is never called, the result stays NaN. The flag is cleared
        /// only after the wait.
        /// </summary>
        private async Task<double> InputBox(INavigationService navigation, double initialValue)
        {
            _isModalDialogActive = true;
            double returnValue = double.NaN;
            await navigation.FiNavigateAsync("AskForStandardPage", CreateAskForStandardNavigationParams(initialValue, _modalDialogClosedSemaphore, value =>
            {
                returnValue = value;
            }));
            await _modalDialogClosedSemaphore.WaitAsync();
            _isModalDialogActive = false;
            LogManager.DebugWriteLine($"erhaltener Wert={returnValue}");

            return returnValue;
        }

        /// <summary>
        /// Packs the initial value, the semaphore and the callback under the keys StandardValue,
        /// ClosedSemaphore and SaveFunction.
        /// </summary>
        private static NavigationParameters CreateAskForStandardNavigationParams(double wert, SemaphoreSlim modalDialogClosedSemaphore, Action<double> action)
        {
            NavigationParameters navigationParameters = new NavigationParameters();

            navigationParameters.Add("StandardValue", wert);
            navigationParameters.Add("ClosedSemaphore", modalDialogClosedSemaphore);
            navigationParameters.Add("SaveFunction", action);

            return navigationParameters;
        }
    }
}
