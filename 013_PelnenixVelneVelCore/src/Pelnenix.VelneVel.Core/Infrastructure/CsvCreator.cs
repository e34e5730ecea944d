/*
 * Builds a CSV report from measurement blocks and hands it to the save and share services.
 * CreateCsv first requires storage permission. It then writes header lines taken from the first
 * non-null block, followed by one row per measurement across all blocks. The text is written into
 * a memory stream and saved under the given name plus ".csv", and the returned file id is shared.
 * Any failure after the permission check is logged here rather than passed to the caller.
 */
using Pelnenix.VelneVel.DataAccess.Contract;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData.Measurements;
using Plugin.Permissions.Abstractions;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class CsvCreator : ICsvCreator
    {
        private readonly ISaveFileService _saveFileService;
        private readonly IShare _share;
        private readonly DataModel.Impl.Settings.Settings _settings;
        private readonly IPermissionChecker _permissionChecker;

        public CsvCreator(ISaveFileService saveFileService, IShare share, IDataManager dataManager, IPermissionChecker permissionChecker)
        {
            _saveFileService = saveFileService;
            _share = share;
            // The settings object is fetched once here and is read on each export for the
            // separator and the decimal places.
            _settings = dataManager.GetSettings();
            _permissionChecker = permissionChecker;
        }

        public async Task CreateCsv(IEnumerable<IBlockUi> blockUis, string fileName)
        {
            // Without storage permission the method returns after a debug log, and nothing is
            // written or shared.
            if(!await _permissionChecker.PermissionsGrantedAsync(Permission.Storage))
            {
                LogManager.DebugWriteLine("No permission granted!");
                return;
            }
            try
            {
                //use attribute CsvSeparator to separate column
                var separator = _settings.ExportSettings.CsvSeparator;
                StringBuilder sb = new StringBuilder();
                // Precision is converted once and used for every value, top and bottom cell.
                var displayPrecision = _settings.ExportSettings.DecimalPlaces.ConvertToDisplayPrecisions();
                
                // b only marks whether the header has been written; it goes from 0 to 1 at the
                // first non-null block and never changes again.
                int b = 0;
                foreach (var blockUi in blockUis)
                {
                    if (blockUi == null)
                    {
                        continue;
                    }
                    // The header comes from the first non-null block only: unit name, product
                    // description, then column titles. Rows from later blocks go under these same
                    // columns even if their reading counts differ.
                    if (b == 0)
                    {
                        sb.AppendLine(Core.Properties.Resources.pdf_export_measurement_unit + "  " + blockUi.ActualMeasurement?.ActualReading?.UnitName);
                        sb.AppendLine(blockUi.Product.Description ?? "");
                        sb.Append(Core.Properties.Resources.all_sub_batch + separator + Core.Properties.Resources.csv_timestamp + separator);
                        //headers
                        for (int i = 0; i < blockUi.ReadingsCount; i++)
                        {
                            // Each reading takes three columns. With ReadingsCount 2 the title row
                            // is sub batch, timestamp, then value, top and bottom twice, with each
                            // title followed by the separator.
                            sb.Append(Core.Properties.Resources.measurement_act_measurement_value + separator + Core.Properties.Resources.csv_tolerance_top + separator +  Core.Properties.Resources.csv_tolerance_bottom + separator);
                        }

                        sb.AppendLine();
                        b++;
                    }
                    var number = blockUi.Number;
                    //data: batchNumber,Timestamp,Value, ...
                    foreach (var measurement in blockUi.Measurements)
                    {
                        var dateTime = measurement.CreatedAt.ToString();
                        // Each row starts with the block number and the measurement time,
                        // formatted by the current culture.
                        sb.Append($"{number}{separator}{dateTime}{separator}");

                        foreach (var reading in measurement.Readings)
                        {
                            var value = reading.ProductReadingTypeMap.ConvertToString(reading.Value, displayPrecision);
                            var top = reading.ProductReadingTypeMap.ConvertToString(reading.ToleranceTop, displayPrecision);
                            var bottom = reading.ProductReadingTypeMap.ConvertToString(reading.ToleranceBottom, displayPrecision);
                            // Every cell, the last one included, is followed by the separator, so
                            // each row ends with a trailing separator.
                            sb.Append($"{value}{separator}{top}{separator}{bottom}{separator}");
                        }
                        sb.AppendLine();
                    }
                }                

                using (MemoryStream ms = new MemoryStream())
                {
                    using (var writer = new StreamWriter(ms))
                    {
                        try
                        {
                            writer.Write(sb.ToString());
                            // Flush pushes the buffered text into the memory stream before it is
                            // passed to SaveFile; without it the stream could still be empty.
                            writer.Flush();

                            // Result waits synchronously for the save, and the file id it returns
                            // is what the share call needs.
                            var fileId = _saveFileService.SaveFile(fileName + ".csv", ms).Result;
                            await _share.ShareFile("Share", "CSV Report", fileId);
                        }
                        catch (Exception e)
                        {
                            // Wraps the error with the file name. The outer catch then logs it, so
                            // the caller never sees it.
                            throw new Exception($"CsvCreator.CreateCsv: error writing file {fileName}: {e}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // All export errors end here, logged and swallowed, so the returned task completes
                // normally.
                LogManager.TrackError(ex, "CsvCreator.CreateCsv");
            }
        }
    }
}
