/*
 * A view model for one row of a calibration or normalization list, identified by its index.
 * Turning IsNormalized on navigates to NormalizationPage in "Add" mode. Turning it off on a
 * calibration row removes that row's calibration data. NavigateCommand opens the same page in
 * "Edit" mode. For calibration rows, the user first picks a step count from a modal list built
 * from the calibration info; cancelling rolls IsNormalized back to its constructor value with
 * navigation switched off. Assigning AlgosCalibrationDataItem refreshes the Steps and
 * CoatingThicknesses display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.Properties;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Xamarin.Forms;
namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class CalibrationItemViewModel : ViewModelBaseNavigationAware
    {
        #region constructors and destructors

        public CalibrationItemViewModel(INavigationService navigationService, ICalculationService calculationService,
            bool isCalibration, INormalization normalization, ICalibration calibration, 
            int index, string name, bool isNormalized, IModalPageService modalPageService, AlgosCalibrationData algosCalibrationData=null) : base(navigationService)
        {
            _isCalibration = isCalibration;
            _normalization = normalization;
            _calibration = calibration;
            _index = index;
            _isNormalized = isNormalized;
            _modalPageService = modalPageService;
            AlgosCalibrationData = algosCalibrationData;
            Name = name;
            // Starts as true, so a user toggle of IsNormalized triggers navigation;
            // NavigateToNormalization turns it off briefly when it rolls back a cancelled
            // selection.
            NavigationToNormalization = true;
            _isNormalizedInitial = isNormalized;
            NavigateCommand = new DelegateCommand(NavigateToNormalization);
            // Calibration rows are always enabled, while normalization rows are enabled only while
            // not normalized, e.g. isCalibration=false and isNormalized=true gives
            // IsEnabled=false.
            IsEnabled = this._isCalibration || !_isNormalized;

            BaseUnit = BasisMasseinheitHelper.GetUnit(calculationService);
        }

        #endregion

        #region Fields

        private readonly bool _isCalibration;
        private readonly INormalization _normalization;
        private readonly ICalibration _calibration;
        private readonly int _index;
        /// <summary>
        /// The value IsNormalized returns to when the user cancels the step selection.
        /// </summary>
        private readonly bool _isNormalizedInitial;
        private bool _isNormalized;
        private readonly IModalPageService _modalPageService;
        private bool _isEnabled;
        private AlgosCalibrationDataItem _algosCalibrationDataItem;
        private string _steps;
        private string _coatingThicknesses;
        private string _mode;
        #endregion

        #region Properties
        public string Name { get; set; }

        public bool IsNormalized
        {
            get => _isNormalized;
            set
            {
                try
                {
                    // SetProperty returns true only when the value actually changes, so assigning
                    // the same value neither navigates nor deletes anything.
                    if (SetProperty(ref _isNormalized, value))
                    {
                        // Only normalization rows lock themselves once normalized; calibration
                        // rows keep their enabled state.
                        if (!_isCalibration)
                            IsEnabled = !_isNormalized;

                        if (NavigationToNormalization)
                        {
                            if (_isNormalized)
                                NavigateToNormalization("Add");
                            else if (_isCalibration)
                            {
                                // Turning a calibration row off removes the row's data item,
                                // clears the shown details, and deletes the stored calibration for
                                // this index.
                                AlgosCalibrationData.RemoveAlgosCalibrationDataItem(_index, 0);
                                AlgosCalibrationDataItem = null;
                                _calibration.Delete(0, _index);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public bool IsEnabled
        {
            set { SetProperty(ref _isEnabled, value); }
            get { return _isEnabled; }
        }

        public ICommand NavigateCommand { get; }

        public bool NavigationToNormalization { get; set; }

        public AlgosCalibrationDataItem AlgosCalibrationDataItem
        {
            get => _algosCalibrationDataItem;
            set
            {               
                SetProperty(ref _algosCalibrationDataItem, value);
                // Details are shown only for an existing item with at least one step; otherwise
                // both strings become empty.
                var showCalibrationDetails = _algosCalibrationDataItem != null && _algosCalibrationDataItem.Steps > 0;
                Steps = showCalibrationDetails ? string.Format(Pelnenix.VelneVel.Core.Properties.Resources.calibrationaddoredit_act_steps, _algosCalibrationDataItem.Steps) : "";
                CoatingThicknesses = showCalibrationDetails ? BuildCoatingThicknesses() : "";
            }
        }

        public AlgosCalibrationData AlgosCalibrationData { get; set; }

        public string Steps
        {
            get => _steps;
            set
            {
                SetProperty(ref _steps, value);
            }
        }

        public string CoatingThicknesses
        {
            get => _coatingThicknesses;
            set
            {
                SetProperty(ref _coatingThicknesses, value);
            }
        }

        /// <summary>
        /// Set once in the constructor and appended after each coating thickness in
        /// BuildCoatingThicknesses.
        /// </summary>
        private string BaseUnit { get; set; }
        #endregion
        #region Methods

        private void NavigateToNormalization()
        {
            NavigateToNormalization("Edit");
        }

        /// <summary>
        /// The mode is kept in _mode so the calibration branch can pass it on after awaiting the
        /// modal dialog.
        /// </summary>
        private async void NavigateToNormalization(string mode)
        {
            _mode = mode;
            // Calibration: let the user select the number of steps first
            if (_isCalibration)
            {
                AlgosRsKalInfo p = default(AlgosRsKalInfo);
                _calibration.GetInfo(out p);
                // The maximum step count for this row is read at _index from MaxStd. With
                // maxSteps=3 the list is "1 - …", "2 - …", "3 - …". A value of 0 or less gives an
                // empty list.
                var maxSteps = p.MaxStd.ToList()[_index];
                var calStepsList = new List<string>();
                for (var i = 1; i <= maxSteps; i++)
                {
                    calStepsList.Add(i + " - " + Properties.Resources.calibrationaddoredit_act_step);
                }
                var result = await _modalPageService.Show(Properties.Resources.calibrationaddoredit_act_select_cal_type, calStepsList);
                // A null result means the dialog was closed without a choice.
                if (result != null)
                {
                    // Get the selected number of steps
                    var steps = GetSteps(result);

                    var navigationParameters = BuildNavigationParameters(_mode);
                    navigationParameters.Add("Steps", steps);
                    // The navigation is not awaited, so the method returns as soon as it has been
                    // started.
                    this.NavigationService.FiNavigateAsync("NormalizationPage", navigationParameters);
                }
                else
                {
                    // Nothing selected: restore the initial state without navigating
                    var navigationToNormalization = NavigationToNormalization;
                    // Switching navigation off makes the setter below only update state, without
                    // navigating again or deleting data; afterwards the previous flag value is
                    // restored.
                    NavigationToNormalization = false;
                    IsNormalized = _isNormalizedInitial;
                    NavigationToNormalization = navigationToNormalization;
                }
            }
            else
            {
                var navigationParameters = BuildNavigationParameters(mode);
                this.NavigationService.FiNavigateAsync("NormalizationPage", navigationParameters);
            }

        }

        private NavigationParameters BuildNavigationParameters(string mode)
        {
            // Every navigation to NormalizationPage sends this row's context in these keys; the
            // calibration branch adds "Steps" afterwards.
            var parameters = new NavigationParameters
            {
                {"IsCalibration", _isCalibration},
                {"Normalization", _normalization},
                {"Calibration", _calibration},
                {"Index", _index},
                { "AlgosCalibrationData", AlgosCalibrationData},
                {"Mode", mode }
            };
            return parameters;
        }

        private int GetSteps(string input)
        {
            // An OK answer counts as one step; any other answer is read from its leading
            // character, e.g. "3 - …" gives 3.
            if (input == Resources.ok)
            {
                return 1;
            }
            else
            {
                return int.Parse(input.Substring(0, 1));
            }
        }

        private string BuildCoatingThicknesses()
        {
 
            try
            {
                var stringBuilder = new StringBuilder();
                foreach (var coatingThickness in _algosCalibrationDataItem.CoatingThicknesses)
                {
                    stringBuilder.Append(coatingThickness);
                    stringBuilder.Append(" ");
                    stringBuilder.Append(BaseUnit);
                    stringBuilder.Append(" - ");
                }
                // Removes the trailing " - " separator. Thicknesses 10 and 20 with unit U give "10
                // U - 20 U", and an empty list gives "".
                if (stringBuilder.Length >= 3)
                {
                    stringBuilder.Remove(stringBuilder.Length - 3, 3);
                }
                return stringBuilder.ToString();

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
