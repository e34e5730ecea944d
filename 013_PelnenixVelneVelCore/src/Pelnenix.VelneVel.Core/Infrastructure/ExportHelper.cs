/*
 * Routes export requests to the PDF or CSV creators and works out the file name. A block export
 * first asks the user to pick CSV or PDF through the modal page service. Products and single
 * measurements always go to PDF. The file name is either the default export name or, when saving
 * to the SD card, that name plus a date stamp, passed through FileNameChecker. Every Export
 * returns true once its creator finishes, whatever the outcome.
 */
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class ExportHelper : IExportHelper
    {
        private readonly IPdfExportBlockCreator _pdfExportBlockCreator;
        private readonly ICsvCreator _csvCreator;
        private readonly IModalPageService _modalPageService;
        private readonly IOpenFileService _openFileService;
        private readonly INavigationService _navigationService;
        private readonly IPdfExportMeasurementCreator _pdfExportMeasurementCreator;
        public ExportHelper(IPdfExportBlockCreator pdfExportBlockCreator,
                            ICsvCreator csvCreator,
                            IModalPageService modalPageService,
                            IOpenFileService openFileService,
                            INavigationService navigationService,
                            IPdfExportMeasurementCreator pdfExportMeasurementCreator)
        {
            _pdfExportBlockCreator = pdfExportBlockCreator;
            _csvCreator = csvCreator;
            _modalPageService = modalPageService;
            _openFileService = openFileService;
            _navigationService = navigationService;
            this._pdfExportMeasurementCreator = pdfExportMeasurementCreator;
        }

        public async Task<bool> Export(IBlockUi block, bool saveOnSdCard)
        {
            var list = new List<string>();
            list.AddRange(new string[] { Core.Properties.Resources.measurement_act_csv_export, Core.Properties.Resources.measurement_act_pdf_export });
            // Show waits until the modal page closes. The result is compared with the same
            // resource strings that were offered, so a null or any other value exports nothing and
            // still returns true.
            var pickFormat = await _modalPageService.Show(Core.Properties.Resources.measurement_act_pick_format, list);
            if (pickFormat == Core.Properties.Resources.measurement_act_pdf_export)
            {
                await _pdfExportBlockCreator.CreatePdf(block, await ExportFileName(saveOnSdCard));
            }
            else if (pickFormat == Core.Properties.Resources.measurement_act_csv_export)
            {
                // CSV export takes a list, so the single block is wrapped in one.
                await _csvCreator.CreateCsv(new List<IBlockUi> { block }, await ExportFileName(saveOnSdCard));
            }
            return true;

        }

        public async Task<bool> Export(IProductUi product, bool saveOnSdCard)
        {
            await _pdfExportBlockCreator.CreatePdf(product, await ExportFileName(saveOnSdCard));
            return true;

        }

        public async Task<bool> Export(IMeasurementUi measurement, bool saveOnSdCard)
        {
            await _pdfExportMeasurementCreator.CreatePdf(measurement, await ExportFileName(saveOnSdCard));
            return true;
        }
        private async Task<string> ExportFileName(bool saveOnSdCard)
        {
            var fileName = string.Empty;
            // Only the SD-card path gets a dated, checked name; otherwise the plain default name
            // is used as it is.
            if (saveOnSdCard)
            {
                fileName = await GetFileName();
            }
            else
            {
                fileName = Resources.measurement_act_export_default_file_name;
            }
            return fileName;
        }
        private async Task<string> GetFileName()
        {
            // Six-digit day, month, year stamp from local time, appended after an underscore.
            var dateTime = DateTime.Now.ToString("ddMMyy");
            // A new checker is made on every call, using the open-file and navigation services;
            // the final name is whatever it returns.
            var filenameChecker = new FileNameChecker(_openFileService, _navigationService);
            return await filenameChecker.ExportFileName(Resources.measurement_act_export_default_file_name + "_" + dateTime);

        }

    }
}
