/*
 * Builds a PDF report for a block of measurements or for a product, saves it and opens it. Each
 * public CreatePdf first asks for storage permission; if that is refused, it logs a debug line and
 * returns without writing a file. Otherwise it makes a fresh default style set and a
 * CreatePDfTemplate, fills the template through the private Add* helpers in a fixed top-to-bottom
 * order, and saves the stream as fileName plus ".pdf" before opening that same file. The block
 * report has an overview, a summary, an optional histogram and all readings; the product report
 * has one field table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core.Infrastructure.Pdf;
using Pelnenix.VelneVel.Core.Measurements.Views;
using Pelnenix.VelneVel.Core.Themes;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.UIData.Measurements;
using Plugin.Permissions.Abstractions;
using Syncfusion.Pdf.Graphics;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class PdfExportBlockCreator : IPdfExportBlockCreator
    {
        private readonly ISaveFileService _saveFileService;
        private readonly IOpenFileService _openFileService;
        private readonly IChartService _chartService;
        /// <summary>
        /// Fetched once from the data manager in the constructor and used for every report this
        /// instance creates.
        /// </summary>
        private readonly DataModel.Impl.Settings.Settings _settings;
        private readonly IPermissionChecker _permissionChecker;
        /// <summary>
        /// Used only by CreateText; the report methods pass their own freshly built style set to
        /// the template and helpers.
        /// </summary>
        private readonly PdfStyles _styles;

        public PdfExportBlockCreator(ISaveFileService saveFileService, IOpenFileService openFileService, IDataManager dataManager, IPermissionChecker permissionChecker, IChartService chartService)
        {
            _saveFileService = saveFileService;
            _openFileService = openFileService;
            _settings = dataManager.GetSettings();
            _permissionChecker = permissionChecker;
            _chartService = chartService;
            _styles = PdfStyles.GetDefaultStyle();
        }
        /// <summary>
        /// Saving and opening run inside the using block, so the stream is disposed only after both
        /// calls complete. The logged event uses -1 as the count when blockUi is null.
        /// </summary>
        public async Task CreatePdf(IBlockUi blockUi, string fileName)
        {
            var permissionGranted = await _permissionChecker.PermissionsGrantedAsync(Permission.Storage);
            if (!permissionGranted)
            {
                Tools.Contract.Logging.LogManager.DebugWriteLine("No permission granted!");
                return;
            }
            var pdfStyle = PdfStyles.GetDefaultStyle();
            var template = new CreatePDfTemplate(pdfStyle);

            using (var documentStream = CreatePdfDocument(template, _settings, pdfStyle, blockUi, _chartService))
            {
                await _saveFileService.SaveFile(fileName + ".pdf", documentStream);
                await _openFileService.OpenFile(fileName + ".pdf");
                Tools.Contract.Logging.LogManager.BlockPdfEvent(blockUi?.Product.Description, blockUi?.MeasurementCount ?? -1);
            }
        }

        /// <summary>
        /// Same permission, save and open sequence as the block overload, without the export event
        /// log.
        /// </summary>
        public async Task CreatePdf(IProductUi productUi, string fileName)
        {
            var permissionGranted = await _permissionChecker.PermissionsGrantedAsync(Permission.Storage);
            if (!permissionGranted)
            {
                Tools.Contract.Logging.LogManager.DebugWriteLine("No permission granted!");
                return;
            }
            var pdfStyle = PdfStyles.GetDefaultStyle();
            var template = new CreatePDfTemplate(pdfStyle);

            using (var documentStream = CreatePdfDocument(template, productUi))
            {
                await _saveFileService.SaveFile(fileName + ".pdf", documentStream);
                await _openFileService.OpenFile(fileName + ".pdf");
            }
        }
        /// <summary>
        /// Fills the block report in page order: footer and header first, then, only for a non-null
        /// block, picture, overview table, summary, histogram and readings. Display precision is
        /// converted once from the export settings and shared by the summary and the readings
        /// table, so both show the same decimals. A null block gives a document with only header
        /// and footer.
        /// </summary>
        private MemoryStream CreatePdfDocument(CreatePDfTemplate template, DataModel.Impl.Settings.Settings settings, PdfStyles styles, IBlockUi blockUi, IChartService chartService)
        {
            template.AddPdfFooter();
            // The header reads the settings field while later steps use the settings argument;
            // CreatePdf passes that same field, so both refer to one object.
            template.AddPdfHeader(_settings.ExportSettings);
            if (blockUi != null)
            {
                template.AddImageRightCorner(blockUi.Picture);
                AddBlockOverviewTable(template, styles, blockUi);
                var displayPrecisions = settings.ExportSettings.DecimalPlaces.ConvertToDisplayPrecisions();
                AddSummaryTable(template, styles, blockUi, displayPrecisions);
                AddHistogram(template, blockUi, settings.ExportSettings.Histogram, chartService);
                AddBlockValuesTable(template, settings, styles, blockUi, displayPrecisions);
            }
            return template.GetDocumentAsStream();
        }
        /// <summary>
        /// Product report: header and footer, then, for a non-null product, its picture and a
        /// single field table.
        /// </summary>
        private MemoryStream CreatePdfDocument(CreatePDfTemplate template, IProductUi productUi)
        {
            template.AddPdfFooter();
            template.AddPdfHeader(_settings.ExportSettings);
            if (productUi != null)
            {
                template.AddImageRightCorner(productUi.Picture);
                AddProductTable(template, productUi);
            }
            return template.GetDocumentAsStream();
        }
        /// <summary>
        /// Adds one row per measurement, in the order blockUi.Measurements yields them. The columns
        /// are number, reading and date, plus the comment when ValuesWithDetailedDescription is on.
        /// The header and each row test the same flag, so the two always have the same column count
        /// (3 or 4).
        /// </summary>
        private static void AddBlockValuesTable(CreatePDfTemplate template, DataModel.Impl.Settings.Settings settings, PdfStyles styles, IBlockUi blockUi, DisplayPrecisions? displayPrecision)
        {
            var tableCellsFormat = styles.SecondGridTableStringFormat;
            var header = new List<Column>
                {
                    new Column($"{Properties.Resources.pdf_export_number}{Environment.NewLine} ", tableCellsFormat),
                    new Column(Properties.Resources.menu_act_coating_thickness ?? "", tableCellsFormat),
                    new Column(Properties.Resources.pdf_export_date ?? "", tableCellsFormat)
                };
            if (settings.ExportSettings.ValuesWithDetailedDescription)
            {
                header.Add(new Column(Properties.Resources.measurementedit_act_description_hint ?? "", tableCellsFormat));
            }

            var rowsList = new List<object[]>();
            foreach (var measurement in blockUi.Measurements)
            {
                string currentComment = measurement.Comment;
                DateTime date = measurement.CreatedAt;
                // The reading uses the same display precision as the summary table.
                var valueString = measurement.ActualReading.ConvertValueToString(displayPrecision);
                // `{valueString,8}` pads on the left to width 8, so "12.5" becomes four spaces
                // followed by "12.5"; longer strings are not cut. The date uses DateTime's default
                // ToString for the current culture.
                var cells = new List<object>
                        {
                            $"{measurement.Number}",
                            $"{valueString,8}",
                            $"{date}",
                        };
                if (settings.ExportSettings.ValuesWithDetailedDescription)
                {
                    // A null comment becomes an empty cell so the row keeps its fourth column.
                    cells.Add(currentComment ?? "");
                }
                rowsList.Add(cells.ToArray());
            }

            // With the histogram setting on, AddHistogram has already ended the page when
            // histogram data existed, so the readings start at the top (title at 0, table at 50).
            // With it off, they use 315 and 365, the spot below the summary that the histogram
            // title would otherwise take.
            if (settings.ExportSettings.Histogram)
            {
                template.AddTitle(Properties.Resources.pdf_export_measurements_values, 0, 0);
                template.AddLightTable(header, rowsList, 0, 50, 1f);
            }
            else
            {
                template.AddTitle(Properties.Resources.pdf_export_measurements_values, 0, 315);
                template.AddLightTable(header, rowsList, 0, 365, 1f);
            }
        }
        /// <summary>
        /// The title is added whenever the setting is on, but the chart and the PageBreak only when
        /// HistogramData is also non-null. On iOS the chart is rendered at once to a 1030 by 540
        /// image. On Android the template gets a callback that renders at the height and width it
        /// supplies. Other platforms get no chart but still the page break.
        /// </summary>
        private static void AddHistogram(CreatePDfTemplate template, IBlockUi blockUi, bool exportSettingsHistogram, IChartService chartService)
        {
            if (exportSettingsHistogram)
            {
                template.AddTitle(Properties.Resources.settingsexport_act_histogram, 0, 315);
            }
            if (exportSettingsHistogram && blockUi.HistogramData != null)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    var histogram = new HistogramView(new PrintTheme())
                    {
                        BindingContext = blockUi.HistogramData,
                    };
                    PdfImage image = chartService.GetChart(histogram.GetChart(), 1030, 540);
                    template.DrawHistogram(image);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    // The view is created inside the callback, so it exists only while the
                    // template invokes it. Clearing BindingContext after rendering detaches it
                    // from the histogram data before the stream is returned.
                    template.AddHistogramControl((height, width) =>
                    {
                        var histogram = new HistogramView(new PrintTheme())
                        {
                            BindingContext = blockUi.HistogramData
                        };
                        var ms = histogram.GetHistogram(height, width);
                        histogram.BindingContext = null;
                        return ms;
                    });
                }
                template.PageBreak();
            }
        }
        /// <summary>
        /// Builds a 2-row, 6-column grid: a header row with an empty corner cell and five bold
        /// headings, then a single coating-thickness row with count, mean, standard deviation and
        /// top and bottom tolerances. Values are formatted through the product's first reading-type
        /// map with the given precision, and a null result becomes an empty cell. The title at 175
        /// and grid at 225 place it below the overview table.
        /// </summary>
        private static void AddSummaryTable(CreatePDfTemplate template, PdfStyles styles, IBlockUi blockUi, DisplayPrecisions? displayPrecisions)
        {
            #region Tabelle Oben

            template.AddTitle(Properties.Resources.pdf_export_summary, 0, 175);
            var firstTableRows = new List<IList<PdfText>>();
            var tableCellEmpty = new PdfText(string.Empty);
            var tableCellsHeader1 = new PdfText(Properties.Resources.pdf_export_number_of_values_without_doublepoint)
            {
                Font = styles.GridTableFontBold,
                Alignment = styles.SecondGridTableStringFormat
            };
            var tableCellsHeader2 = new PdfText(Properties.Resources.pdf_export_average)
            {
                Font = styles.GridTableFontBold,
                Alignment = styles.SecondGridTableStringFormat
            };
            var tableCellsHeader3 = new PdfText(Properties.Resources.pdf_export_std_dev)
            {
                Font = styles.GridTableFontBold,
                Alignment = styles.SecondGridTableStringFormat
            };
            var tableCellsHeader4 = new PdfText(Properties.Resources.pdf_export_tol_top)
            {
                Font = styles.GridTableFontBold,
                Alignment = styles.SecondGridTableStringFormat
            };
            var tableCellsHeader5 = new PdfText(Properties.Resources.pdf_export_tol_bot)
            {
                Font = styles.GridTableFontBold,
                Alignment = styles.SecondGridTableStringFormat
            };
            firstTableRows.Add(new List<PdfText>
            {
                tableCellEmpty,
                tableCellsHeader1,
                tableCellsHeader2,
                tableCellsHeader3,
                tableCellsHeader4,
                tableCellsHeader5
            });

            var firstProductReadingTypeMapUi = blockUi.Product.FirstProductReadingTypeMap;
            firstTableRows
                .Add(new List<PdfText>
                    {
                        new PdfText(Properties.Resources.menu_act_coating_thickness) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat },
                        new PdfText($"{blockUi.MeasurementCount}") { Font = styles.GridTableFont, Alignment = styles.SecondGridTableStringFormat},
                        new PdfText(firstProductReadingTypeMapUi.ConvertToString(blockUi.Statistic.MittelwertValue, displayPrecisions) ?? "") { Font = styles.GridTableFont, Alignment = styles.SecondGridTableStringFormat},
                        new PdfText(firstProductReadingTypeMapUi.ConvertToString(blockUi.Statistic.StdAbwValue, displayPrecisions) ?? "") { Font = styles.GridTableFont, Alignment = styles.SecondGridTableStringFormat},
                        new PdfText(firstProductReadingTypeMapUi.ConvertToString(blockUi.Product.FirstProductReadingTypeMap.ToleranceTopValue, displayPrecisions) ?? "") { Font = styles.GridTableFont, Alignment = styles.SecondGridTableStringFormat},
                        new PdfText(firstProductReadingTypeMapUi.ConvertToString(blockUi.Product.FirstProductReadingTypeMap.ToleranceBottomValue, displayPrecisions) ?? "") { Font = styles.GridTableFont, Alignment = styles.SecondGridTableStringFormat}
                    });

            template.AddGridTable(firstTableRows, 0, 225, 1f);

            #endregion

        }
        /// <summary>
        /// Builds a two-column label/value table for the product. A value becomes an empty cell
        /// when ArticleNumber has no value, BlockSize is 0 or less, a tolerance is NaN, or the unit
        /// or precision name is null. Tolerances here use default double formatting for the current
        /// culture, not a display precision.
        /// </summary>
        private void AddProductTable(CreatePDfTemplate template, IProductUi productUi)
        {
            #region Tabelle Oben

            template.AddTitle(Properties.Resources.pdf_export_application_description, 0, 0);
            var firstTableRows = new List<IList<PdfText>>();

            CreateRow(firstTableRows, Properties.Resources.batchaddoredit_act_name, productUi.Description);
            CreateRow(firstTableRows, Properties.Resources.subbatchedit_act_comment, productUi.Comment);
            CreateRow(firstTableRows,
                Properties.Resources.batchaddoredit_act_article_number,
                productUi.ArticleNumber.HasValue ? $"{productUi.ArticleNumber}" : "");
            CreateRow(firstTableRows,
                Properties.Resources.batchaddoredit_act_sub_batch_size,
                productUi.BlockSize > 0 ? $"{productUi.BlockSize}" : "");
            CreateRow(firstTableRows,
                Properties.Resources.all_tolerance_top,
                double.IsNaN(productUi.FirstProductReadingTypeMap.ToleranceTopValue) ? "" : $"{productUi.FirstProductReadingTypeMap.ToleranceTopValue}");
            CreateRow(firstTableRows,
                Properties.Resources.all_tolerance_bottom,
                double.IsNaN(productUi.FirstProductReadingTypeMap.ToleranceBottomValue) ? "" : $"{productUi.FirstProductReadingTypeMap.ToleranceBottomValue}");
            CreateRow(firstTableRows,
                Properties.Resources.batchaddoredit_act_unit,
                productUi.FirstProductReadingTypeMap.ReadingType.DisplayedUnitName ?? "");
            CreateRow(firstTableRows,
                Properties.Resources.batchaddoredit_act_display_precision,
                productUi.FirstProductReadingTypeMap.SelectedDisplayPrecision ?? "");

            template.AddGridTable(firstTableRows, 0, 50, 0.6f);

            #endregion
        }
        /// <summary>
        /// Appends one label/value row; both cells use the regular grid font and the left,
        /// vertically centred format from the _styles field, which is why these helpers are not
        /// static.
        /// </summary>
        private void CreateRow(ICollection<IList<PdfText>> firstTableRows, string fieldName, string text)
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
        /// Seven label/value rows describe the block, and only the first label is bold. Null texts
        /// become empty strings; the number, count and timestamp use default interpolation
        /// formatting.
        /// </summary>
        private static void AddBlockOverviewTable(CreatePDfTemplate template, PdfStyles styles, IBlockUi blockUi)
        {
            #region Tabelle Oben

            template.AddTitle(Properties.Resources.pdf_export_inspection_report, 0, 0);
            var firstTableRows = new List<IList<PdfText>>
                {
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.blockstatoverview_frag_application_name) { Font = styles.GridTableFontBold, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText(blockUi.Product.Description ?? "") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    },
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.pdf_export_block_number) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText($"{blockUi.Number}") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    },
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.pdf_export_block_comment) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText(blockUi.Comment ?? "") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    },
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.pdf_export_number_of_values) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText($"{blockUi.MeasurementCount}") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    },
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.pdf_export_measurement_unit) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText(blockUi.Product.FirstProductReadingTypeMap.UnitName ?? "") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    },
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.pdf_export_tester_name) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText(blockUi.TesterName ?? "") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    },
                    new List<PdfText>
                    {
                        new PdfText(Properties.Resources.pdf_export_creation_time) { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                        new PdfText($"{blockUi.CreationTimestamp}") { Font = styles.GridTableFont, Alignment = styles.FirstGridTableStringFormat},
                    }
                };
            template.AddGridTable(firstTableRows, 0, 50, 0.6f);

            #endregion
        }
    }
}
