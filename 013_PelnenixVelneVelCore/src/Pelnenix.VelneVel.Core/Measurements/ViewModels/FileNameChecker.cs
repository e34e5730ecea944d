/*
 * Picks an unused export file name, lets the user edit it on ExportFileNamePage, and completes
 * only after that page returns the final name.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core.Infrastructure;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class FileNameChecker
  {
    private readonly IOpenFileService _openFileService;
    private readonly INavigationService _navigationService;

    public FileNameChecker(IOpenFileService openFileService, INavigationService navigationService)
    {
      _openFileService = openFileService;
      _navigationService = navigationService;
    }

    public async Task<string> ExportFileName(string defaultFileName)
    {
      var fileName = defaultFileName;

      // Namen mit zusätzlicher Suffix Zahl suchen
      var nr = 1;
      // The suffix always goes onto the base name. Example: if "report" and "report_1" exist, the
      // result is "report_2".
      while (_openFileService.DoesFileExists(fileName))
      {
        fileName = $"{defaultFileName}_{nr}";
        nr++;
      }

      // The count starts at 0, so WaitAsync blocks until the callback releases it. The maximum of
      // 1 allows only one release.
      var modalDialogClosedSemaphore = new SemaphoreSlim(0, 1);
      var param = new NavigationParameters
      {
        { "file", fileName },
        { "action", new Action<string>((string name) =>
            {
              fileName = name;

              modalDialogClosedSemaphore.Release();
            })
        }
      };
      await _navigationService.NavigateAsync("ExportFileNamePage", param);
      await modalDialogClosedSemaphore.WaitAsync();

      return fileName;
    }
  }
}
