/*
 * Holds the values for one exported block: identifying fields, unit, tester, creation time and
 * summary statistics, with no validation or computation.
 */
using System;

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels.DataConverter
{
    public class ExportBlock
    {
        public String ApplicationName { get; set; }
        public int BlockNumber { get; set; }
        public int BlockComment { get; set; }
        public int NumberOfValues { get; set; }
        public String MeasurementUnit { get; set; }
        public String TesterName { get; set; }
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// These statistics are stored as assigned, and nothing here derives them or checks them
        /// against NumberOfValues.
        /// </summary>
        public double Average { get; set; }
        public double StdDev { get; set; }
        public double TolTop { get; set; }
        public double TolBottom { get; set; }
    }
}
