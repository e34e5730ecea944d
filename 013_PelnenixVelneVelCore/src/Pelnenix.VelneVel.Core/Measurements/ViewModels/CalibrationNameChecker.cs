/*
 * Makes a new calibration name unique among the listed calibrations by adding "(1)", "(2)" and so
 * on to the original name until no clash remains. The edited calibration decides how many matches
 * count as a clash: with an ID of 1 or more, a single existing match is tolerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class CalibrationNameChecker
    {
        private readonly IEnumerable<CalibrationViewModel> _calibrations;
        private readonly CalibrationViewModel _calibrationToEdit;

        public CalibrationNameChecker(IEnumerable<CalibrationViewModel> calibrations, CalibrationViewModel calibrationToEdit)
        {
            _calibrations = calibrations;
            _calibrationToEdit = calibrationToEdit;
        }

        /// <summary>
        /// Returns true only when the name was changed. If "A" and "A(1)" exist, the result is
        /// "A(2)" and true; a null or empty name returns false unchanged.
        /// </summary>
        public bool CheckAndCorrectNewCalibrationName(ref string newName)
        {
            if (string.IsNullOrEmpty(newName))
                return false;

            // Check if same name already exists, if so add number
            var n = 1;
            var name = newName;
            while (Exists(name))
            {
                // Each candidate is built from the original name, so suffixes never stack, as in
                // "A(1)(2)".
                name = $"{newName}({n})";
                n++;
            }

            if (n > 1)
            {
                newName = name;
            }

            return n > 1;
        }

        private bool Exists(string newName)
        {
            var countExistingEntries = _calibrations.Count(calibration => calibration.Name == newName);

            // _calibrationToEdit is dereferenced here, so the checker needs a non-null calibration
            // to edit.
            if (_calibrationToEdit.AlgosCalibration.ID >= 1)
            {
                return countExistingEntries > 1;
            }
            else
            {
                return countExistingEntries > 0;
            }
        }
    }
}
