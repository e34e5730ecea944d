/*
 * Writes a PDF file with the given name for a single measurement.
 */
using System.Threading.Tasks;
using Pelnenix.VelneVel.UIData.Measurements;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface IPdfExportMeasurementCreator
    {
        Task CreatePdf(IMeasurementUi measurementUi, string fileName);
    }
}
