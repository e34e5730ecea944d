/*
 * Exports generated data as CSV and PDF from the block list and measurement pages, then reads the
 * written files back to check their content and names. Prepare changes and saves the export
 * settings before the pages are opened, then renames the first application and sets it to µm.
 * ExportFirstBlock walks the format and file-name pages. ReadWhenWritten retries a read until it
 * succeeds, since the file is written after the last tap, and PdfText and PdfImages take the PDF
 * apart with PdfSharpCore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.UIData.Measurements;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Content;
using PdfSharpCore.Pdf.Content.Objects;
using PdfSharpCore.Pdf.IO;
using VelneVel.Tests.App;
using Xunit;
using static VelneVel.Tests.App.AppHarness;
using static VelneVel.Tests.Jobs.DataManagerTests;

namespace VelneVel.Tests.Jobs
{
    public class ExportTests
    {
        // Generated data, the export settings changed as given, and the block list of the first application, which the
        // user has renamed and set to µm on its edit page.
        private static BlockListPageViewModel Prepare(AppHarness app, Action<ExportSettings> change)
        {
            var menu = app.AcceptDataPolicy();
            app.GenerateData();
            var dataManager = app.Resolve<IDataManager>();
            var settings = dataManager.GetSettings();
            change(settings.ExportSettings);
            // Saved before the pages open, so the export reads the changed settings.
            dataManager.SaveSettings(settings);
            // The fifth control button of the block list opens the application's edit page.
            OpenBlocks(app, menu).ControlButtons[4].Command.Execute(null);
            var edit = app.ViewModel<EditApplicationPageViewModel>();
            edit.Product.Description = "Bracket B7";
            edit.FirstProductReadingTypeMap.ReadingType = edit.FirstProductReadingTypeMap.ReadingTypes.Single(r => r.DisplayedUnitName == "µm");
            // Navigating back keeps the edits and returns to the block list.
            edit.NavigateBackCommand.Execute();
            return app.ViewModel<BlockListPageViewModel>();
        }

        // What the read gives once the file is written whole (the export goes on after the last tap, on another thread).
        internal static string ReadWhenWritten(string file, Func<string, string> read)
        {
            string text = null;
            // Any exception from the read counts as not ready, so a read that throws on a partial
            // file is simply tried again. The file path serves as the wait's description.
            WaitFor(() => { try { text = read(file); return true; } catch (Exception) { return false; } }, file);
            return text;
        }

        [Fact]
        public void CsvOfTwoBlocksHoldsTheirReadingsWithTheChosenSeparator()
        {
            using var app = new AppHarness();
            var blocks = Prepare(app, e => { e.CsvSeparator = "\t"; e.DecimalPlaces = EnumDecimalPlaces.High; });
            // All blocks are selected before the sixth button exports them.
            blocks.ControlButtons[1].Command.Execute(null);
            blocks.ControlButtons[5].Command.Execute(null);

            // Text without a final newline is treated as unfinished: the IOException makes the
            // wait retry until the whole file is there, and blank lines are dropped from the
            // split.
            var lines = ReadWhenWritten(Path.Combine(app.ExportFolder, Resources.measurement_act_export_default_file_name + ".csv"),
                    f => File.ReadAllText(f) is var t && t.EndsWith(Environment.NewLine) ? t : throw new IOException())
                .Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            var product = app.Resolve<IPersistenceService<Product>>().Query().First();
            // The first line is skipped; the second holds the renamed description and the third
            // the column header.
            Assert.Equal("Bracket B7", lines[1]);
            Assert.StartsWith($"{Resources.all_sub_batch}\t{Resources.csv_timestamp}\t", lines[2]);
            var measurements = app.Resolve<IPersistenceService<Measurement>>().Query().ToList();
            // Expected rows are built block by block in query order, numbering blocks from 1. Each
            // row holds a measurement's single reading at two decimals, followed by the fixed
            // 124.00 and 122.00. The comparison is ordered and leaves out the second field of each
            // exported line.
            var expected = app.Resolve<IPersistenceService<Block>>().Query(b => b.ProductId == product.ID).ToList()
                .SelectMany((block, index) => measurements.Where(m => m.BlockId == block.ID)
                    .Select(m => (Block: index + 1, Value: app.Resolve<IPersistenceService<Reading>>().Query(r => r.MeasurementId == m.ID).Single().Value)))
                .Select(r => $"{r.Block}\t{r.Value:F2}\t{124.0:F2}\t{122.0:F2}");
            Assert.Equal(expected, lines.Skip(3).Select(l => l.Split('\t')).Select(f => $"{f[0]}\t{f[2]}\t{f[3]}\t{f[4]}"));
        }

        // Exports the first block as the user does: format on the ModalPage, then the file name proposed on ExportFileNamePage.
        private static string ExportFirstBlock(AppHarness app, string format)
        {
            var blocks = app.ViewModel<BlockListPageViewModel>();
            blocks.Items[0].Selected = true;
            blocks.ControlButtons[5].Command.Execute(null);
            // The export first asks for the format on a modal page.
            Assert.Equal(Resources.measurement_act_pick_format, app.ViewModel<ModalPageViewModel>().Title);
            app.Choose(format);
            WaitFor(() => app.Page.BindingContext is ExportFileNamePageViewModel, "file name page");
            var fileName = app.ViewModel<ExportFileNamePageViewModel>();
            var name = fileName.ExportFileName;
            // Leaving the file-name page starts the export with the proposed name.
            fileName.NavigateBackCommand.Execute();
            return name;
        }

        [Fact]
        public void PdfOfABlockIsReadableAndTheNextExportGetsTheNextFreeName()
        {
            using var app = new AppHarness();
            Prepare(app, e => { e.SaveOnSdCard = true; e.DecimalPlaces = EnumDecimalPlaces.High; e.Histogram = true; });

            var name = ExportFirstBlock(app, Resources.measurement_act_pdf_export);
            // The first proposed name is the default name plus today's date as day, month and
            // two-digit year.
            Assert.Equal($"{Resources.measurement_act_export_default_file_name}_{DateTime.Now:ddMMyy}", name);
            var text = ReadWhenWritten(Path.Combine(app.ExportFolder, name + ".pdf"), PdfText);
            Assert.Contains("Bracket B7", text);
            Assert.Equal(new[] { 2, 1 }, PdfImages(Path.Combine(app.ExportFolder, name + ".pdf"))); // the logo on each page, the histogram
            var block = app.Resolve<IPersistenceService<Block>>().Query().First();
            var measurements = app.Resolve<IPersistenceService<Measurement>>().Query(m => m.BlockId == block.ID).ToList();
            foreach (var measurement in measurements)
            {
                var value = app.Resolve<IPersistenceService<Reading>>().Query(r => r.MeasurementId == measurement.ID).Single().Value;
                // Each reading of the first block appears with two decimals.
                Assert.Contains($"{value:F2}", text);
            }

            // The earlier file exists, so the next proposal gets _1.
            Assert.Equal(name + "_1", ExportFirstBlock(app, Resources.measurement_act_pdf_export));
            // Waiting for this file lets the export finish before the pages are used again.
            ReadWhenWritten(Path.Combine(app.ExportFolder, name + "_1.pdf"), PdfText);

            // one value, from its page behind the measurement page
            WaitFor(() => app.Page.BindingContext is BlockListPageViewModel, "block list");
            var blocks = app.ViewModel<BlockListPageViewModel>();
            blocks.SelectBlockCommand.Execute(blocks.Items[0]);
            var measurementPage = app.ViewModel<MeasurementPageViewModel>();
            // Selecting a measurement opens its value page; the second button there exports that
            // one value.
            measurementPage.SelectedMeasurement = (MeasurementUi)measurementPage.Product.ActualBlock.Measurements.Last();
            app.ViewModel<EditMeasurementValuePageViewModel>().MeasurementValueButtonBarItems[1].Command.Execute(null);
            WaitFor(() => app.Page.BindingContext is ExportFileNamePageViewModel, "file name page");
            // Two files now exist, so the proposal is _2.
            Assert.Equal(name + "_2", app.ViewModel<ExportFileNamePageViewModel>().ExportFileName);
            app.ViewModel<ExportFileNamePageViewModel>().NavigateBackCommand.Execute();
            text = ReadWhenWritten(Path.Combine(app.ExportFolder, name + "_2.pdf"), PdfText);
            Assert.Contains("Bracket B7", text);
            Assert.Contains("2/2", text);
        }

        // The images that each page of a PDF draws.
        internal static int[] PdfImages(string file)
        {
            using var document = PdfReader.Open(file, PdfDocumentOpenMode.ReadOnly);
            // Counts the entries of each page's XObject resources, giving 0 where a page has none.
            return document.Pages.Cast<PdfPage>().Select(p => p.Resources.Elements.GetDictionary("/XObject")?.Elements.Count ?? 0).ToArray();
        }

        // The text of a PDF read back with PdfSharpCore: the glyphs that each page shows, mapped to characters through the
        // ToUnicode table of their font.
        internal static string PdfText(string file)
        {
            var text = new StringBuilder();
            using var document = PdfReader.Open(file, PdfDocumentOpenMode.ReadOnly);
            foreach (var page in document.Pages)
            {
                // Each page's fonts come from its own resources, and the glyph map stays empty
                // until that page's first Tf.
                var fonts = page.Resources.Elements.GetDictionary("/Font");
                var map = new Dictionary<int, char>();
                foreach (var op in ContentReader.ReadContent(page).OfType<COperator>())
                {
                    if (op.OpCode.Name == "Tf")
                    {
                        var cmap = fonts.Elements.GetDictionary(((CName)op.Operands[0]).Name).Elements.GetDictionary("/ToUnicode").Stream.ToString();
                        // Each match takes an entry of three four-digit hex codes and maps the
                        // first to the character of the third, so <002A><002A><0041> maps code 42
                        // to 'A'.
                        map = Regex.Matches(cmap, "<(\\w{4})><\\w{4}><(\\w{4})>").ToDictionary(m => Convert.ToInt32(m.Groups[1].Value, 16), m => (char)Convert.ToInt32(m.Groups[2].Value, 16));
                    }
                    else if (op.OpCode.Name == "Tj")
                    {
                        var glyphs = ((CString)op.Operands[0]).Value;
                        // Glyph codes are two bytes with the high byte first: bytes 0x00 and 0x2A
                        // give code 42. A code missing from the map throws, which ReadWhenWritten
                        // treats as not yet written.
                        for (int i = 0; i + 1 < glyphs.Length; i += 2) text.Append(map[glyphs[i] << 8 | glyphs[i + 1]]);
                        // Each shown string ends a line of the result.
                        text.AppendLine();
                    }
                }
            }
            return text.ToString();
        }
    }
}
