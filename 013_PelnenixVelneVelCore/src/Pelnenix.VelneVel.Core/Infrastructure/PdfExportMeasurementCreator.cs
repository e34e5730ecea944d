/*
 * Builds a PDF inspection report for a single measurement, saves it as fileName plus ".pdf" and
 * opens it. CreatePdf fills a CreatePDfTemplate with footer and header and, for a non-null
 * measurement, its picture and an eight-row label/value table. The style set made in the
 * constructor is shared by the template and by the row helpers. No storage-permission check runs
 * before saving.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core.Infrastructure.Pdf;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.UIData.Measurements;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class PdfExportMeasurementCreator : IPdfExportMeasurementCreator
    {
        private readonly ISaveFileService _saveFileService;
        private readonly IOpenFileService _openFileService;
        private readonly IDataManager _dataManager;

        private readonly PdfStyles _styles;
        public PdfExportMeasurementCreator(ISaveFileService saveFileService, IOpenFileService openFileService, IDataManager dataManager)
        {
            _saveFileService = saveFileService;
            _openFileService = openFileService;
            _dataManager = dataManager;
            _styles = PdfStyles.GetDefaultStyle();
        }
        /// <summary>
        /// Appends one label/value row; both cells use the regular grid font and the left,
        /// vertically centred format.
        /// </summary>
        private void CreateRow(ICollection<IList<PdfText>> firstTableRows,
                                            string fieldName,
                                            string text)
        {
            firstTableRows
                .Add(new List<PdfText>
                {
                    CreateText(fieldName),
                    CreateText(text)
                });
        }
        private PdfText CreateText(string text)
        {
            return new PdfText(text, _styles.GridTableFont, _styles.FirstGridTableStringFormat);
        }
        /// <summary>
        /// Export settings are fetched from the data manager on each call, so the header reflects
        /// the settings at the time of export.
        /// </summary>
        public async Task CreatePdf(IMeasurementUi measurementUi, string fileName)
        {
            var template = new CreatePDfTemplate(_styles);
            template.AddPdfFooter();
            template.AddPdfHeader(_dataManager.GetSettings().ExportSettings);
            if (measurementUi != null)
            {
                template.AddImageRightCorner(measurementUi.Picture);

                #region Tabelle Oben

                template.AddTitle(Properties.Resources.pdf_export_inspection_report, 0, 0);
                var firstTableRows = new List<IList<PdfText>>();
                
                CreateRow(firstTableRows, Properties.Resources.blockstatoverview_frag_application_name, measurementUi.Block.Product.Description);
                CreateRow(firstTableRows, Properties.Resources.pdf_export_block_number, $"{measurementUi.Block.Number}");
                // Shows the measurement's position within its block, e.g. measurement 3 of 10
                // becomes "3/10".
                CreateRow(firstTableRows, Properties.Resources.pdf_export_measurement_number, $"{measurementUi.Number}/{measurementUi.Block.MeasurementCount}");
                CreateRow(firstTableRows, Properties.Resources.pdf_export_value, measurementUi.ActualReading.DisplayValue ?? "");
                CreateRow(firstTableRows, Properties.Resources.pdf_export_measurement_unit, measurementUi.ActualReading.UnitName);
                CreateRow(firstTableRows, Properties.Resources.pdf_export_measurement_comment, measurementUi.Comment);
                CreateRow(firstTableRows, Properties.Resources.pdf_export_creation_time, $"{measurementUi.CreatedAt}");
                CreateRow(firstTableRows, Properties.Resources.pdf_export_tester_name, measurementUi.Block != null ? measurementUi.Block.TesterName : "");               

                template.AddGridTable(firstTableRows, 0, 50, 0.6F);

                #endregion
            }

            // The stream is disposed only after the save and open calls finish.
            using (var documentStream = template.GetDocumentAsStream())
            {
                await _saveFileService.SaveFile(fileName + ".pdf", documentStream);
                await _openFileService.OpenFile(fileName + ".pdf");
            }
        }
    }
}
