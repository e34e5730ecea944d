/*
 * Sorts a set of reading values into histogram classes and overlays a scaled normal curve. The
 * work happens lazily on the first read of Classes. The classes are seven equal-width bins
 * spanning the tolerance range when one is set, or otherwise the range from the smallest to the
 * largest value. When tolerances are set, values outside them are counted in two separate classes
 * that are published through OutsideClasses. That property is filled only as a side effect of
 * building Classes, so Classes must be read first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Mvvm;

// ReSharper disable PossibleMultipleEnumeration

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class HistogramData : BindableBase
    {
        /// <summary>
        /// This is one bar, identified by its lower bound. Count holds the number of values in the
        /// bar, and Gauss holds the height of the curve at StartValue.
        /// </summary>
        public class HistogramClass
        {
            public HistogramClass(double startValue)
            {
                StartValue = startValue;
            }

            public double StartValue { get; }

            public int Count { get; set; }

            public double? Gauss { get; set; }
        }

        private readonly IProductReadingTypeMapUi _productReadingTypeMapUi;
        /// <summary>
        /// The values are kept as given and may be enumerated several times during the build.
        /// </summary>
        private readonly IEnumerable<double> _values;

        public HistogramData(IEnumerable<double> values, IProductReadingTypeMapUi productReadingTypeMapUi)
        {
            _values = values;
            _productReadingTypeMapUi = productReadingTypeMapUi;
        }

        private IList<HistogramClass> _classes;

        public IList<HistogramClass> Classes
        {
            get
            {
                if (_classes == null)
                {
                    _classes = BuildHistogram();
                }

                return _classes;
            }
            set => SetProperty(ref _classes, value);
        }

        private IList<HistogramClass> _outsideClasses;

        public IList<HistogramClass> OutsideClasses
        {
            get => _outsideClasses;
            set => SetProperty(ref _outsideClasses, value);
        }

        private IList<HistogramClass> BuildHistogram()
        {
            // With no values or no map, the result is null. Because the cache check tests for
            // null, the method runs again on every read.
            if (!_values.Any() || _productReadingTypeMapUi == null)
            {
                return null;
            }

            var histogramm = new List<HistogramClass>();

            bool hasTolerance = _productReadingTypeMapUi.AreTolerancesSet;

            double classStartingValue;
            double classWidth;

            if (hasTolerance)
            {
                // For example, tolerances 10 to 17 give a width of 1 and classes starting at 10,
                // 11, and so on up to 16.
                classStartingValue = _productReadingTypeMapUi.ToleranceBottomValue;
                classWidth = (_productReadingTypeMapUi.ToleranceTopValue -
                              _productReadingTypeMapUi.ToleranceBottomValue) / 7.0;
            }
            else
            {
                double maxValue = _values.Max();
                // NaN values are left out of the minimum. For example, values 2 and 9 give a width
                // of 1 and classes starting at 2 up to 8.
                double minValue = _values.Where(v => !double.IsNaN(v)).DefaultIfEmpty(double.NaN).Min();
                classWidth = (maxValue - minValue) / 7.0;
                classStartingValue = minValue;
            }

            double tempClassValue = classStartingValue;

            for (int i = 0; i < 7; ++i)
            {
                histogramm.Add(new HistogramClass(tempClassValue));
                tempClassValue += classWidth; //not the same (floating point error)
            }

            var tooLow = new HistogramClass(double.NegativeInfinity);
            var tooHigh = new HistogramClass(_productReadingTypeMapUi.ToleranceTopValue);

            double avgGaussian = 0;
            int avgGaussianValues = 0;

            foreach (double value in _values)
            {
                if (double.IsNaN(value))
                {
                    continue;
                }

                if (hasTolerance)
                {
                    if (value < _productReadingTypeMapUi.ToleranceBottomValue)
                    {
                        ++tooLow.Count;
                        continue;
                    }

                    if (value > _productReadingTypeMapUi.ToleranceTopValue)
                    {
                        ++tooHigh.Count;
                        continue;
                    }
                }

                avgGaussian += value;
                ++avgGaussianValues;

                // For example, with a start of 10 and a width of 1, the value 13.4 gives
                // floor(3.4) = 3, which is the class starting at 13. A value equal to the top end
                // gives 7 and is clamped into the last class, index 6.
                int classIdx = (int) Math.Floor((value - classStartingValue) / classWidth);
                classIdx = Math.Max(0, classIdx);
                classIdx = Math.Min(histogramm.Count - 1, classIdx);
                ++histogramm[classIdx].Count;
            }

            if (avgGaussianValues > 0)
            {
                avgGaussian /= avgGaussianValues;
            }

            if (_values.Any())
            {
                if (hasTolerance)
                {
                    // This adds an empty closing class at the right edge of the range, so the
                    // curve also gets a point there.
                    histogramm.Add(new HistogramClass(_productReadingTypeMapUi.ToleranceTopValue));
                }
                else
                {
                    histogramm.Add(new HistogramClass(tempClassValue));
                }

                //add guassian
                //first calc stdDev
                var stdDevVal = CalcStdDev(_values, avgGaussian, _productReadingTypeMapUi);
                // This is the factor n / (sqrt(2π)·σ), where σ and n come only from the non-NaN
                // values that are in tolerance.
                double inverseGauss = stdDevVal.Item2 / (Math.Sqrt(2 * Math.PI) * stdDevVal.Item1);
                double maxGauss = double.MinValue;
                foreach (var aClass in histogramm)
                {
                    // The infinite bounds are skipped, and their Gauss stays null through the
                    // scaling below.
                    if (double.IsInfinity(aClass.StartValue))
                    {
                        continue;
                    }

                    aClass.Gauss = inverseGauss * Math.Exp(-((aClass.StartValue - avgGaussian) *
                                                             (aClass.StartValue - avgGaussian)) /
                                                           (2 * stdDevVal.Item1 * stdDevVal.Item1));

                    if (aClass.Gauss > maxGauss)
                    {
                        maxGauss = aClass.Gauss.Value;
                    }
                }

                // The tallest bar counts the out-of-tolerance classes too. For example, a tallest
                // count of 20 gives 19, and the curve's highest point is scaled to that height.
                double maxHeight = Math.Max(Math.Max(histogramm.Max(g => g.Count), tooHigh.Count), tooLow.Count);
                maxHeight -= maxHeight * 0.05; //5% stand at the top
                foreach (var aClass in histogramm)
                {
                    aClass.Gauss = aClass.Gauss / maxGauss;
                    aClass.Gauss = aClass.Gauss * maxHeight;
                }
            }

            if (hasTolerance)
            {
                // This builds a list with the same layout as the main one, which gets sentinels
                // added below: −∞, seven classes, the closing class, and +∞. Both lists then have
                // ten entries, with tooLow under −∞, tooHigh under the closing class, and empty
                // classes everywhere else.
                var outsideClasses = new List<HistogramClass>() {tooLow};
                foreach (var aClass in histogramm.Take(histogramm.Count - 1)) //last class is fully visible
                {
                    outsideClasses.Add(new HistogramClass(aClass.StartValue));
                }

                outsideClasses.Add(tooHigh);
                outsideClasses.Add(new HistogramClass(double.PositiveInfinity));
                OutsideClasses = outsideClasses;
                histogramm.Insert(0, new HistogramClass(double.NegativeInfinity));
                histogramm.Add(new HistogramClass(double.PositiveInfinity));
            }
            else
            {
                OutsideClasses = null;
            }

            return histogramm;
        }

        /// <summary>
        /// This is the sample standard deviation over the non-NaN values, excluding those outside
        /// the tolerance range when one is set, together with their count. For example, values 1
        /// and 3 with a mean of 2 give sqrt(2/1) ≈ 1.414 and a count of 2.
        /// </summary>
        private static (double, int) CalcStdDev(IEnumerable<double> sortedValues, double mGaussianAvg,
            IProductReadingTypeMapUi productReadingTypeMap)
        {
            double mGaussianStdDev = 0;
            int n = 0;

            bool tollCheck = productReadingTypeMap.AreTolerancesSet;

            foreach (var value in sortedValues)
            {
                if (double.IsNaN(value))
                {
                    continue;
                }

                if (tollCheck &&
                    (value < productReadingTypeMap.ToleranceBottomValue ||
                     value > productReadingTypeMap.ToleranceTopValue))
                {
                    continue;
                }

                mGaussianStdDev += (value - mGaussianAvg) * (value - mGaussianAvg);
                ++n;
            }

            if (n > 0)
            {
                mGaussianStdDev /= n - 1;
                mGaussianStdDev = Math.Sqrt(mGaussianStdDev);
            }

            return (mGaussianStdDev, n);
        }
    }
}
