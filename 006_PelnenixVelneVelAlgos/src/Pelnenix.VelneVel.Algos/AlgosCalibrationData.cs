using System;
// ReSharper disable InconsistentNaming

namespace Pelnenix.VelneVel.Algos
{
    /// <summary>
    /// Klasse zur Speicherung der Kalibrierungswerte
    /// </summary>
    [Serializable]
    public class AlgosCalibrationData
    {
        private AlgosCalibrationDataItem[,] _dataItems;
        private readonly int _nGroups;
        private readonly int _nCalibs;

        /// <summary>
        /// Der Konstruktor
        /// </summary>
        /// <param name="nGroups">Anzahl der Gruppen</param>
        /// <param name="nCalibs">Anzahl der Kalibrierungen</param>
        public AlgosCalibrationData(int nGroups, int nCalibs)
        {
            // A negative count makes the allocation below throw; a zero count leaves no valid
            // index, so every later call does nothing or returns null.
            _nGroups = nGroups;
            _nCalibs = nCalibs;

            // Speicher holen
            _dataItems = new AlgosCalibrationDataItem[nGroups, nCalibs];
        }

        /// <summary>
        /// Der Wert fügt ein Kalibrierung-Item zur Kalibrierung hinzu
        /// </summary>
        /// <param name="iGroup">Index der Gruppe</param>
        /// <param name="iCalib">Index der Kalibrierung</param>
        /// <param name="item">Kalibrierung-Item</param>
        public void AddAlgosCalibrationDataItem(int iGroup, int iCalib, AlgosCalibrationDataItem item)
        {
            // Out-of-range indices are ignored without an exception; the call then changes
            // nothing.
            if (iGroup < 0 || iGroup >= _nGroups) return;
            
            if (iCalib >= 0 && iCalib < _nCalibs)
            {
                // An existing item in this slot is replaced; passing null has the same effect as
                // removing it.
                _dataItems[iGroup, iCalib] = item;
            }
        }

        /// <summary>
        /// Die Methode entfernt das Kalibrierung-Item mit den angegebenen Indizes
        /// </summary>
        /// <param name="iGroup">Index der Gruppe</param>
        /// <param name="iCalib">Index der Kalibrierung</param>
        public void RemoveAlgosCalibrationDataItem(int iGroup, int iCalib)
        {
            if (iGroup < 0 || iGroup >= _nGroups) return;

            if (iCalib >= 0 && iCalib < _nCalibs)
            {
                _dataItems[iGroup, iCalib] = null;
            }
        }

        /// <summary>
        /// Die Methode liefert das Kalibrierung-Item zu den angegebene Indizes
        /// </summary>
        /// <param name="iGroup">Index der Gruppe</param>
        /// <param name="iCalib">Index der Kalibrierung</param>
        /// <returns></returns>
        public AlgosCalibrationDataItem GetCalibrationItem(int iGroup, int iCalib)
        {
            // Out-of-range indices return null, just as an empty slot does, so a caller cannot
            // tell the two apart.
            if (iGroup < 0 || iGroup >= _nGroups) return null;

            if (iCalib >= 0 && iCalib < _nCalibs)
            {
                return _dataItems[iGroup, iCalib];
            }

            return null;
        }
    }
}
