/*
 * Registers the app's platform services in the Prism container. These are an SQLite database at
 * DatabaseFile, one file service object that saves, checks, opens and shares exports, a service
 * that turns a chart into a PDF image, and the current permissions plugin. Both paths are read
 * from the environment each time they are used, so a changed variable takes effect on the next
 * call. Saved exports land in ExportFolder. Opening and sharing only write a trace line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Ioc;
using Syncfusion.Pdf.Graphics;
using Syncfusion.SfChart.XForms;

namespace Pelnenix.VelneVel.Droid
{
    // The platform side of the app: the database file, where exports go and how they are handed on.
    public class PlatformInitializer : IPlatformInitializer
    {
        // Settings: VELNEVEL_DATABASE (default VelneVel.db3 in the user's data folder) and VELNEVEL_EXPORTS.
        public static string DatabaseFile => Environment.GetEnvironmentVariable("VELNEVEL_DATABASE") ?? "VelneVel.db3";

        /// <summary>
        /// When VELNEVEL_EXPORTS is unset, exports go to VelneVel/Exports under the local
        /// application data folder.
        /// </summary>
        public static string ExportFolder => Environment.GetEnvironmentVariable("VELNEVEL_EXPORTS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelneVel", "Exports");

        /// <summary>
        /// Instances are registered, not types, so every resolve of one of these interfaces returns
        /// the object created here.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IDatabase>(new Database(DatabaseFile));
            // One FileService object is registered under three interfaces, so saving, opening and
            // sharing all share one instance.
            var files = new FileService();
            containerRegistry.RegisterInstance<ISaveFileService>(files);
            containerRegistry.RegisterInstance<IOpenFileService>(files);
            containerRegistry.RegisterInstance<IShare>(files);
            containerRegistry.RegisterInstance<IChartService>(new ChartService());
            // Registered under the declared type of CrossPermissions.Current, as inferred for the
            // generic call.
            containerRegistry.RegisterInstance(CrossPermissions.Current);
        }

        private class FileService : ISaveFileService, IOpenFileService, IShare
        {
            /// <summary>
            /// Creates the export folder if needed, then writes the whole stream's contents
            /// regardless of its Position, overwriting any file of that name. Returns the full
            /// path.
            /// </summary>
            public async Task<string> SaveFile(string filename, MemoryStream stream)
            {
                Directory.CreateDirectory(ExportFolder);
                var path = Path.Combine(ExportFolder, filename);
                await File.WriteAllBytesAsync(path, stream.ToArray());
                return path;
            }

            /// <summary>
            /// Only traces the name; no file is opened.
            /// </summary>
            public Task OpenFile(string fileName)
            {
                Trace.WriteLine($"Open file: {fileName}");
                return Task.CompletedTask;
            }

            // FileNameChecker asks for the name without its extension (the creators add ".csv" or ".pdf").
            public bool DoesFileExists(string fileName) =>
                Directory.Exists(ExportFolder) && Directory.EnumerateFiles(ExportFolder, fileName + ".*").Any();

            /// <summary>
            /// Only traces the path, title and subject; nothing is shared.
            /// </summary>
            public Task ShareFile(string title, string subject, string filePath)
            {
                Trace.WriteLine($"Share file: {filePath} ({title}, {subject})");
                return Task.CompletedTask;
            }
        }

        private class ChartService : IChartService
        {
            /// <summary>
            /// Width and height are not used; the PDF image is built from the chart's stream as is.
            /// </summary>
            public PdfImage GetChart(SfChart chart, float width, float height) => new PdfBitmap(chart.GetStream());
        }
    }
}
