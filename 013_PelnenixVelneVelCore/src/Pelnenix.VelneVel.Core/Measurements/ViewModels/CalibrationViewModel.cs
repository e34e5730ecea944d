/*
 * Wraps one IAlgosCalibration for a list row. Name reads and writes the wrapped calibration
 * directly. The product flag, fixed at construction, selects the row color, Selected raises
 * SelectedChanged for the owning page, and CalInfoNames holds the row's normalization and
 * calibration labels.
 */
using System;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.DataModel.Contract;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class CalibrationViewModel : ViewModelBase
    {
        private readonly IAlgosCalibration _calibration;
        private readonly bool _isCalibrationOfProduct;
        private bool _selected;
        private List<String> _calinfonames;

        public CalibrationViewModel(IAlgosCalibration calibration, bool isCalibrationOfProduct)
        {
            _calibration = calibration;
            _isCalibrationOfProduct = isCalibrationOfProduct;
            _calinfonames = new List<string>();
        }

        public event EventHandler SelectedChanged;

        public string Name
        {
            get => _calibration.Name;
            set => _calibration.Name = value;
        }

        public IAlgosCalibration AlgosCalibration => _calibration;

        public bool IsCalibrationOfProduct => _isCalibrationOfProduct;

        public string CalibrationColor
        {
            get
            {
                // The color is returned as a string for binding: "Orange" for the product's
                // calibration and "White" for any other.
                if (!_isCalibrationOfProduct)
                {
                    return "White";
                }

                return "Orange";
            }
        }

        public bool Selected
        {
            get => _selected;
            set
            {
                SetProperty(ref _selected, value);
                // The event is raised on every assignment, even when the value does not change.
                SelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// For ShowingAlgorithmList
        /// </summary>
        public List<string> CalInfoNames
        {
            get => _calinfonames;
            set => SetProperty(ref _calinfonames, value);
        }
    }
}
