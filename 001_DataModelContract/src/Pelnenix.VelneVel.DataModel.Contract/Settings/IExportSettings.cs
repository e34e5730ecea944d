/*
 * Export options stored as an IBaseEntity: histogram and description flags, SD-card saving,
 * decimal places and the CSV separator.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;

namespace Pelnenix.VelneVel.DataModel.Contract.Settings
{
    public enum EnumDecimalPlaces
    {
        /// <summary>
        /// FromApplication has no DisplayPrecisions counterpart, so ConvertToDisplayPrecisions
        /// returns null for it.
        /// </summary>
        FromApplication = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }

    public interface IExportSettings : IBaseEntity
    {
        bool Histogram { get; set; }
        bool ValuesWithDetailedDescription { get; set; }
        bool SaveOnSdCard { get; set; }
        EnumDecimalPlaces DecimalPlaces { get; set; }
        string CsvSeparator { get; set; }
    }
}
