/*
 * Shows a titled HTML page whose title and body text arrive as an HtmlPageParameters object in the
 * navigation parameters. On navigation the body text is wrapped in a fixed page with white Verdana
 * text on black and exposed as an HtmlWebViewSource for binding.
 */
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
  public class HtmlPageViewModel : ViewModelBaseNavigationAware
  {
    string _htmlInfoTitle;
    HtmlWebViewSource _htmlInfo;

    public HtmlPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    public string HtmlInfoTitle
    {
      get => _htmlInfoTitle;
      set => SetProperty(ref _htmlInfoTitle, value);
    }

    public HtmlWebViewSource HtmlInfo
    {
      get => _htmlInfo;
      set => SetProperty(ref _htmlInfo, value);
    }

    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);
      var p = GetObjectFromNavigationContext<HtmlPageParameters>(parameters);
      HtmlInfoTitle = p.Title;
      // Content is inserted unchanged, so any markup in it is rendered; a missing parameters
      // object makes the line above throw.
      HtmlInfo = new HtmlWebViewSource
      {
        Html = "<html><body style='color:white; background-color:black; font-family:Verdana'>" + p.Content + "</body></html>"
      };
    }

    public class HtmlPageParameters
    {
      public string Title { get; set; }
      public string Content { get; set; }
    }
  }
}
