/*
 * Builds the settings menu as a list of menu item view models and handles what each item does when
 * chosen. The settings object is loaded once in the constructor and shared by every save closure,
 * so all edits go to one instance before being persisted through the data manager. User, export
 * and measurement items navigate to edit pages and pass them the current values plus a save
 * callback. The language item picks a language in place, and the expert item opens a password page
 * whose result is checked when this page is shown again. The about, privacy and imprint items open
 * a shared HTML page with text built here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
    /// <summary>
    /// Menu order is fixed by the constructor: user, export, language, measurement, expert mode,
    /// then about, privacy policy and imprint, eight items in all.
    /// </summary>
    public class ChangeSettingsPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly IPageDialogService _dialogService;
        private readonly IDataManager _dataManager;
        private readonly ILocalisationService _localisationService;
        /// <summary>
        /// Kept in fields, unlike the other menu items, because their Detail text is updated after
        /// a user name or language change.
        /// </summary>
        private readonly MenuItemViewModel _changeUserMenuItemViewModel;
        private readonly MenuItemViewModel _changeLanguageMenuItemViewModel;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Single instance read from the data manager at construction; the user, language and
        /// measurement handlers all change and save this same object.
        /// </summary>
        private readonly Pelnenix.VelneVel.DataModel.Impl.Settings.Settings _settings;
        /// <summary>
        /// Set just before navigating to the password page, so only the return from that page
        /// triggers a password check in OnNavigatedTo.
        /// </summary>
        private bool _dialogWasOpened;
        private string _password;

        /// <summary>
        /// Bound by the view; items appear in the order they are added below.
        /// </summary>
        public ObservableCollection<ListViewItemViewModelBase> MenuItems { get; } = new ObservableCollection<ListViewItemViewModelBase>();

        public ChangeSettingsPageViewModel(INavigationService navigationService, IPageDialogService dialogService, IDataManager dataManager, ILocalisationService localisationService)
            : base(navigationService)
        {
            _dataManager = dataManager;
            _localisationService = localisationService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            // Must run before the menu items are built, because the user and language items show
            // values from these settings as their detail text.
            _settings = dataManager.GetSettings();
            // The parameter factory is passed as a method group, so the user name and save
            // callback come from the current settings whenever that method is invoked.
            _changeUserMenuItemViewModel = new MenuItemViewModel(
                "settings_act_user",
                Properties.Resources.settings_act_user,
                _settings.UserName,
                GlobalImages.UserImage,
                CreateNavigationCommand("ChangeUserPage", CreateChangeUserNavigationParams));
            MenuItems.Add(_changeUserMenuItemViewModel);
            var changeExportMenuItemViewModel = new MenuItemViewModel(
                "all_export",
                Properties.Resources.all_export,
                GlobalImages.ExportImage,
                CreateNavigationCommand("ChangeExportSettingsPage", CreateChangeExportNavigationParams));
            MenuItems.Add(changeExportMenuItemViewModel);
            // Runs ChangeLanguage here instead of navigating, so the choice is made through an
            // action sheet on this page.
            _changeLanguageMenuItemViewModel = new MenuItemViewModel(
                "settings_language",
                Properties.Resources.settings_act_language,
                _settings.LanguageKey,
                GlobalImages.LanguageImage,
                new DelegateCommand(ChangeLanguage));
            MenuItems.Add(_changeLanguageMenuItemViewModel);
            MenuItems.Add(new MenuItemViewModel(
                              "settings_act_measurement",
                              Properties.Resources.settings_act_measurement,
                              GlobalImages.SettingsMeasurement,
                              CreateNavigationCommand("ChangeMeasurementSettingsPage", CreateMeasurementEditNavigationParams)));
            MenuItems.Add(new MenuItemViewModel(
                              "settings_act_expert_mode",
                              Properties.Resources.settings_act_expert_mode,
                              GlobalImages.ExpertImage,
                              new DelegateCommand(OpenServiceMenu)));

            // These three add their items after the five above, in this order: about, privacy
            // policy, imprint.
            AddAboutMenu(navigationService);
            AddPrivacyPolicyMenu(navigationService);
            AddImpressumMenu(navigationService);
        }

        /// <summary>
        /// The password page hands its entry back through navigation parameters; the flag marks
        /// that the next OnNavigatedTo is that return.
        /// </summary>
        private void OpenServiceMenu()
        {
            _dialogWasOpened = true;
            _navigationService.NavigateAsync("ServiceMenuPasswordValidationPage");
        }

        /// <summary>
        /// Runs on every arrival at this page, including the first one, but the password is only
        /// read and checked after OpenServiceMenu set the flag.
        /// </summary>
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (_dialogWasOpened)
            {
                // Cleared before the check, so a wrong password does not get checked again the
                // next time this page is shown.
                _dialogWasOpened = false;
                Password = this.GetObjectFromNavigationContext<string>(parameters);
                PasswordChecker pwc = new PasswordChecker();
                if (pwc.CheckPassword(Password))
                {
                    // Only reached when the checker accepts the password; otherwise the user
                    // simply stays on the settings page.
                    _navigationService.FiNavigateAsync("ServiceMenuPage", null);
                }
            }
        }

        /// <summary>
        /// The password from the last return from the password page, set through SetProperty so
        /// bindings are notified.
        /// </summary>
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// With a localisation service, Android gets the play store text and every other platform
        /// the app store text; without one, the play store text is used.
        /// </summary>
        private string AppStoreName() => (this._localisationService != null) ?
            ((Device.RuntimePlatform == Device.Android) ? Properties.Resources.settings_play_store : Properties.Resources.settings_app_store)
            : Properties.Resources.settings_play_store;

        /// <summary>
        /// The imprint text is formatted once here and captured by the lambda, so every later visit
        /// shows this same string.
        /// </summary>
        private void AddImpressumMenu(INavigationService navigationService)
        {
            var titleAndStoreName = AppStoreName();
            // The resource fills placeholder {0} with the store name; string.Format throws
            // FormatException if the resource holds a placeholder index above 0 or a stray brace.
            var content = string.Format(Properties.Resources.imprint_act_large_text, titleAndStoreName);
            var impressumMenuItemViewModel = new MenuItemViewModel(
                "imprint_act_title",
                Properties.Resources.imprint_act_title,
                GlobalImages.ImpressumImage,
                new NavigateCommand(
                    navigationService,
                    "HtmlPage",
                    () => new NavigationParameters
                    {
                        {
                            "Info", new HtmlPageViewModel.HtmlPageParameters
                            {
                                Title = Properties.Resources.imprint_act_title,
                                Content = content
                            }
                        }
                    }));

            MenuItems.Add(impressumMenuItemViewModel);
        }

        /// <summary>
        /// The privacy text is built once at construction and shown unchanged on every visit.
        /// </summary>
        private void AddPrivacyPolicyMenu(INavigationService navigationService)
        {
            var titleAndStoreName = AppStoreName();
            // Falls back to the English resource text when no localisation service is present,
            // otherwise uses the text the service returns.
            var privacyText = (this._localisationService == null) ? Properties.Resources.PrivacyTextEnUs : _localisationService.GetPrivacyPolicyText();
            // Replace swaps only the literal {0}, so other braces in the privacy HTML need no
            // escaping, unlike string.Format in the imprint.
            var content = privacyText.Replace("{0}", titleAndStoreName);
            LogManager.DebugWriteLine(content);
            var privacyPolicyMenuItemViewModel = new MenuItemViewModel(
                "privacy_policy_act_title",
                Properties.Resources.privacy_policy_act_title,
                GlobalImages.PrivacyPolicyImage,
                new NavigateCommand(
                    navigationService,
                    "HtmlPage",
                    () => new NavigationParameters
                    {
                        {
                            "Info", new HtmlPageViewModel.HtmlPageParameters
                            {
                                Title = Properties.Resources.privacy_policy_act_title,
                                Content = content
                            }
                        }
                    }));

            MenuItems.Add(privacyPolicyMenuItemViewModel);
        }

        /// <summary>
        /// The logo bytes become a base64 data URI, so the image is embedded in the HTML and needs
        /// no separate file.
        /// </summary>
        private void AddAboutMenu(INavigationService navigationService)
        {
            var pelnenixLogoAsString = "data:image/jpeg;base64," + Convert.ToBase64String(Properties.Resources.PelnenixLogo);
            var attr = new AssemblyAttribute();
            var aboutMenuItemViewModel = new MenuItemViewModel(
                "settings_act_system_software",
                Properties.Resources.settings_act_system_software,
                GlobalImages.AboutImage,
                new NavigateCommand(
                    navigationService,
                    "HtmlPage",
                    () => new NavigationParameters
                    {
                        {
                            "Info", new HtmlPageViewModel.HtmlPageParameters
                            {
                                Title = Properties.Resources.settings_act_system_software,
                                Content
                                    = "<div style=\"text-align: center\"><img src='" + pelnenixLogoAsString + "'>"
                                      + "<br/>"
                                      + Properties.Resources.systemsoftware_act_version + " " + attr.Version
                                      + "<br/>"
                                      + attr.GetCopyright()
                                      + "<br/>"
                                      + "<a href=\"http://" + Properties.Resources.systemsoftware_act_pelnenix_website + "\">"
                                      + Properties.Resources.systemsoftware_act_pelnenix_website
                                      + "</a></div>"
                                      + "<div>" + ThirdPartySoftwareLicensesHtml() + "</div>"
                            }
                        }
                    }));

            MenuItems.Add(aboutMenuItemViewModel);
        }

        /// <summary>
        /// Fixed list of thirty library entries; entries show on the about page in the order
        /// written here, so a new library goes in this list.
        /// </summary>
        private IEnumerable<ThirdPartyLibrary> ThirdPartySoftwareLicenses()
        {
            return new List<ThirdPartyLibrary>
            {
                new ThirdPartyLibrary(
                    "Acr.UserDialogs",
                    "http://github.com/aritchie/userdialogs",
                    "Allan Ritchie",
                    "http://github.com/aritchie/userdialogs/blob/master/LICENSE.md"),
                new ThirdPartyLibrary(
                    "CarouselView.FormsPlugin",
                    "http://github.com/alexrainman/CarouselView",
                    "Alex Rainman",
                    "http://github.com/alexrainman/CarouselView/blob/master/README.md"),
                new ThirdPartyLibrary(
                    "MessagePack",
                    "http://github.com/neuecc/MessagePack-CSharp/",
                    "Yoshifumi Kawai",
                    "http://github.com/neuecc/MessagePack-CSharp/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Microsoft.AppCenter.Analytics",
                    "http://visualstudio.microsoft.com/app-center/",
                    "Microsoft",
                    "http://github.com/Microsoft/AppCenter-SDK-DotNet/blob/master/license.txt"),
                new ThirdPartyLibrary(
                    "Microsoft.AppCenter.Crashes",
                    "http://visualstudio.microsoft.com/de/app-center/",
                    "Microsoft",
                    "http://github.com/Microsoft/AppCenter-SDK-DotNet/blob/master/license.txt"),
                new ThirdPartyLibrary(
                    "Microsoft.NET.Test.Sdk",
                    "http://github.com/microsoft/vstest/",
                    "Microsoft",
                    "http://www.microsoft.com/web/webpi/eula/net_library_eula_enu.htm"),
                new ThirdPartyLibrary(
                    "Microsoft.NETCore.App",
                    "http://www.microsoft.com/net",
                    "Microsoft",
                    "http://github.com/dotnet/core-setup/blob/master/LICENSE.TXT"),
                new ThirdPartyLibrary(
                    "NETStandard.Library",
                    "http://www.microsoft.com/net",
                    "Microsoft",
                    "http://github.com/dotnet/standard/blob/master/LICENSE.TXT"),
                new ThirdPartyLibrary(
                    "NSubstitute",
                    "http://nsubstitute.github.io/",
                    "Anthony Egerton, David Tchepak, Alexandr Nikitin",
                    "http://raw.githubusercontent.com/nsubstitute/NSubstitute/master/LICENSE.txt"),
                new ThirdPartyLibrary(
                    "NUnit",
                    "http://nunit.org/",
                    "Charlie Poole, Rob Prouse",
                    "http://raw.githubusercontent.com/nunit/nunit/master/LICENSE.txt"),
                new ThirdPartyLibrary(
                    "NUnit3TestAdapter",
                    "http://github.com/nunit/docs/wiki/VS-Adapter",
                    "Charlie Poole, Terje Sandstrom",
                    "http://nunit.org/nuget/nunit3-license.txt"),
                new ThirdPartyLibrary(
                    "NUnitTestAdapter",
                    "http://nunit.org/docs/2.6/vsTestAdapter.html",
                    "NUnit Software",
                    "http://marketplace.visualstudio.com/"),
                new ThirdPartyLibrary(
                    "Plugin.BLE",
                    "http://github.com/xabre/xamarin-bluetooth-le",
                    "Adrian Seceleanu, Sven-Michael Stübe",
                    "http://www.apache.org/licenses/LICENSE-2.0"),
                new ThirdPartyLibrary(
                    "Plugin.Permissions",
                    "http://github.com/jamesmontemagno/PermissionsPlugin",
                    "James Montemagno",
                    "http://github.com/jamesmontemagno/PermissionsPlugin/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Prism.Core",
                    "http://github.com/PrismLibrary/Prism",
                    "Brian Lagunas, Bart Lannoeye, Dan Siegel",
                    "http://github.com/PrismLibrary/Prism/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Prism.Plugin.Popups",
                    "http://github.com/dansiegel/Prism.Plugin.Popups",
                    "Dan Siegel",
                    "http://github.com/dansiegel/Prism.Plugin.Popups/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Prism.Unity.Forms",
                    "http://github.com/PrismLibrary/Prism",
                    "Brian Lagunas, Bart Lannoeye, Dan Siegel",
                    "http://github.com/PrismLibrary/Prism/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "sqlite-net-pcl",
                    "http://github.com/praeclarum/sqlite-net",
                    "Frank A. Krueger",
                    "http://raw.githubusercontent.com/praeclarum/sqlite-net/master/LICENSE.md"),
                new ThirdPartyLibrary(
                    "Syncfusion.Xamarin Library",
                    "http://www.syncfusion.com/",
                    "Syncfusion",
                    "http://www.syncfusion.com/license/16.2.0.41/syncfusion_essential_studio_eula.pdf"),
                new ThirdPartyLibrary(
                    "System.Reflection.Emit",
                    "http://www.microsoft.com/net",
                    "Microsoft",
                    "http://www.microsoft.com/net/dotnet_library_license.htm"),
                new ThirdPartyLibrary(
                    "TouchTracking.Forms",
                    "http://github.com/OndrejKunc/SkiaScene",
                    "Ondrej Kunc",
                    "http://github.com/OndrejKunc/SkiaScene/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Xam.Plugin.Geolocator",
                    "http://github.com/jamesmontemagno/GeolocatorPlugin",
                    "James Montemagno",
                    "http://github.com/jamesmontemagno/GeolocatorPlugin/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Xam.Plugin.Media",
                    "http://github.com/jamesmontemagno/MediaPlugin",
                    "James Montemagno",
                    "http://github.com/jamesmontemagno/MediaPlugin/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Xam.Plugin.SimpleAudioPlayer",
                    "http://github.com/adrianstevens/Xamarin-Plugins",
                    "Adrian Stevens",
                    "http://github.com/adrianstevens/Xamarin-Plugins/blob/master/License.txt"),
                new ThirdPartyLibrary(
                    "Xam.Plugins.Notifier",
                    "http://github.com/edsnider/LocalNotificationsPlugin",
                    "edsnider, James Montemagno",
                    "http://github.com/edsnider/LocalNotificationsPlugin/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Xam.Plugins.Vibrate",
                    "http://github.com/jamesmontemagno/VibratePlugin",
                    "James Montemagno",
                    "http://github.com/jamesmontemagno/VibratePlugin/blob/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Xamarin.Android.Support",
                    "http://github.com/xamarin/AndroidSupportComponents",
                    "Xamarin Inc.",
                    "http://github.com/xamarin/AndroidSupportComponents/blob/master/LICENSE.md"),
                new ThirdPartyLibrary(
                    "Xamarin.Forms",
                    "http://docs.microsoft.com/en-us/xamarin/xamarin-forms/",
                    "Microsoft",
                    "http://raw.githubusercontent.com/xamarin/Xamarin.Forms/master/LICENSE"),
                new ThirdPartyLibrary(
                    "Xamarin.UITest",
                    "http://docs.microsoft.com/de-de/appcenter/migration/test-cloud/",
                    "Microsoft",
                    "http://docs.microsoft.com/de-de/appcenter/migration/test-cloud/"),
                new ThirdPartyLibrary(
                    "XunitXml.TestLogger",
                    "http://github.com/spekt/nunit.testlogger",
                    "Faizan2304",
                    "http://github.com/spekt/nunit.testlogger")
            };
        }

        /// <summary>
        /// Starts with a Licenses heading after spacing and a rule, then adds one block per
        /// library: bold name, project link, author line and license link.
        /// </summary>
        private string ThirdPartySoftwareLicensesHtml()
        {
            var licenses = ThirdPartySoftwareLicenses();

            var sb = new StringBuilder();
            // Headings and labels come from resources, so they follow the current language while
            // library names and links do not.
            sb.Append("<br/><br/><hr/><br/><br/>" + "<font size = \"5\">" + Properties.Resources.Licenses +"</font><br/>");
            foreach (var license in licenses)
            {
                sb.Append("<br/><br/>" + "<b>" + license.Name + "</b>" + "<br/><br/>");
                sb.Append("<a href=\"" + license.Url + "\">" + license.Url + "</a><br/>");
                sb.Append(Properties.Resources.Author + ": " + license.Authors + "<br/>");
                sb.Append(Properties.Resources.License + ": <a href=\"" + license.LicenseLink + "\">"
                          + license.LicenseLink
                          + "</a><br/>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// An async void handler, so an exception after the await is not returned to the command
        /// that called it.
        /// </summary>
        private async void ChangeLanguage()
        {
            var languages = _localisationService.GetAvailableLanguages().ToList();
            // The sheet lists display names only; the destruction button is null, so cancel and
            // the languages are the only choices.
            var guiLanguage = await _dialogService.DisplayActionSheetAsync(Properties.Resources.settings_act_pick_language, Properties.Resources.dialog_cancel, null, languages.ConvertAll(l => l.DisplayName).ToArray());
            // Any result other than the cancel text is taken as a choice and turned into a culture
            // name below.
            if (guiLanguage != Properties.Resources.dialog_cancel)
            {
                // The chosen display name is replaced by its culture name, so the detail text and
                // the stored key both hold the culture name.
                guiLanguage = ConvertToLanguageKey(languages, guiLanguage);
                _changeLanguageMenuItemViewModel.Detail = guiLanguage;
                _settings.LanguageKey = guiLanguage;
                // Saves before SetLanguage, so the new key is persisted even if the switch itself
                // fails.
                _dataManager.SaveSettings(_settings);
                _localisationService.SetLanguage(_settings.LanguageKey);
            }
        }

        /// <summary>
        /// For example, if the sheet returns a name that matches no DisplayName, the current
        /// language's culture name comes back, and the settings are saved with the language
        /// unchanged.
        /// </summary>
        private string ConvertToLanguageKey(IEnumerable<ILanguage> languages, string guiLanguage)
        {
            var searchedLanguage = languages.FirstOrDefault(l => l.DisplayName == guiLanguage);
            if (searchedLanguage == null)
            {
                return _localisationService.CurrentLanguage.CultureName;
            }
            return searchedLanguage.CultureName;
        }

        /// <summary>
        /// The keys "UserName" and "SaveFunction" carry the current name and the callback that
        /// ChangeUserPageViewModel reads back.
        /// </summary>
        private NavigationParameters CreateChangeUserNavigationParams()
        {
            var p = new NavigationParameters
            {
                { "UserName", _settings.UserName },
                { "SaveFunction", ChangeUserNameAction() }
            };
            return p;
        }

        /// <summary>
        /// The callback updates the menu detail at once, then stores the name in the shared
        /// settings and saves them.
        /// </summary>
        private Action<string> ChangeUserNameAction()
        {
            return userName =>
                   {
                       _changeUserMenuItemViewModel.Detail = userName;
                       _settings.UserName = userName;
                       _dataManager.SaveSettings(_settings);
                   };
        }

        /// <summary>
        /// Hands the edit page the current export settings plus a callback to store its result.
        /// </summary>
        private NavigationParameters CreateChangeExportNavigationParams()
        {
            var p = new NavigationParameters
            {
                { "ExportSettings", _settings.ExportSettings },
                { "SaveFunction", SaveExportSettings() }
            };
            return p;
        }

        /// <summary>
        /// Replaces the export settings on the shared object and persists them through
        /// SaveExportSettings, not SaveSettings; the export item shows no detail, so nothing on the
        /// menu changes.
        /// </summary>
        private Action<ExportSettings> SaveExportSettings()
        {
            return exportSettings =>
                   {
                       _settings.ExportSettings = exportSettings;
                       _dataManager.SaveExportSettings(_settings.ExportSettings);
                   };
        }

        /// <summary>
        /// Passes the shared settings object itself, so the measurement page edits the same
        /// instance this view model later saves.
        /// </summary>
        private NavigationParameters CreateMeasurementEditNavigationParams()
        {
            var p = new NavigationParameters
            {
                { "Settings", _settings },
                { "SaveFunction", SaveMeasurements() }
            };
            return p;
        }

        /// <summary>
        /// The callback ignores its argument and saves the shared settings, so only changes made to
        /// that instance are persisted.
        /// </summary>
        private Action<Pelnenix.VelneVel.DataModel.Impl.Settings.Settings> SaveMeasurements()
        {
            return measurementSettings => { _dataManager.SaveSettings(_settings); };
        }
    }
}
