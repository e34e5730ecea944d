/*
 * Shows a proposed export file name for editing and hands the final name back through a callback.
 * OnNavigatedTo reads the name and the callback from the navigation parameters, and
 * OnNavigatedFrom calls the callback with the current text.
 */
using System;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class ExportFileNamePageViewModel: ViewModelBaseNavigationAware
  {
    private string _exportFileName;
    private Action<string> _saveAction;

    public ExportFileNamePageViewModel(INavigationService navigationService)
      : base(navigationService)
    {

    }

    public string ExportFileName
    {
      get { return _exportFileName; }
      set { SetProperty(ref _exportFileName, value); }
    }

    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);

      ExportFileName = GetObjectFromNavigationContext<string>(parameters);
      _saveAction = GetObjectFromNavigationContext<Action<string>>(parameters);
    }

    public override void OnNavigatedFrom(NavigationParameters parameters)
    {
      base.OnNavigatedFrom(parameters);

      // This runs on every departure, including back navigation, and it is what releases the
      // waiting FileNameChecker.
      _saveAction.Invoke(ExportFileName);
    }
  }
}
