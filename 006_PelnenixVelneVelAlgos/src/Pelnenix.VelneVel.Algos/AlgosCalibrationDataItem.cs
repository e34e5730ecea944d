using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Algos
{
    [Serializable]
    public class AlgosCalibrationDataItem
    {
        public int Steps
        {
            get { return _steps; }
            set { _steps = value; }
        }

        public List<double> CoatingThicknesses
        {
            get { return _coatingThicknesses; }
            // Assigning a list here bypasses the Steps limit, and lowering Steps later does not
            // trim entries.
            set { _coatingThicknesses = value; }
        }

        private int _steps;
        private List<double> _coatingThicknesses = new List<double>();

        /// <summary>
        /// Der Konstruktor
        /// </summary>
        /// <param name="steps">Anzahl der Elemente in der Coating-Liste</param>
        public AlgosCalibrationDataItem(int steps)
        {
            _steps = steps;
        }

        /// <summary>
        /// Die Methode fügt eine neue Coating-Dicke zur Liste hinzu
        /// </summary>
        /// <param name="coatingThickness"></param>
        public void AddCoatingThickness(double coatingThickness)
        {
            // Values beyond Steps are dropped without notice; with Steps zero or negative nothing
            // is added.
            if (_coatingThicknesses.Count >= _steps)
                return;

            _coatingThicknesses.Add(coatingThickness);
        }
    }
}
