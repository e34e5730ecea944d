/*
 * Drives the app through the harness. On first start the data policy page shows, and accepting it
 * saves the flag and replaces the main page with the menu. A restart on the same files goes
 * straight to the menu. The second test checks the order of the menu items and that each enabled
 * item opens its page with the matching view model.
 */
using System.Linq;
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Pelnenix.VelneVel.Core.DataManager.Views;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Measurements.Views;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.Settings.Views;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.Core.Views;
using Pelnenix.VelneVel.DataAccess.Contract;
using Xamarin.Forms;
using Xunit;

namespace VelneVel.Tests.App
{
    public class StartTests
    {
        [Fact]
        public void FirstStartAsksForTheDataPolicyThenTheMenuFollows()
        {
            using var app = new AppHarness();
            Assert.IsType<DataPolicyPage>(app.Page);

            app.ViewModel<DataPolicyPageViewModel>().DataPolicyAcceptedCommand.Execute(null);

            Assert.True(app.Resolve<IDataManager>().GetSettings().IsDataPolicyAccepted);
            Assert.IsType<MainMasterDetailPage>(app.App.MainPage);
            Assert.IsType<MainMenuPage>(app.Page);

            // The restart reopens the same database, so the saved acceptance skips the data policy
            // page.
            app.Restart();
            Assert.IsType<MainMenuPage>(app.Page);
        }

        [Fact]
        public void EachMenuItemOpensItsPageWithItsViewModel()
        {
            using var app = new AppHarness();
            var menu = app.AcceptDataPolicy();
            Assert.Equal(new[] { "menu_connection", "menu_act_measure", "menu_act_datamanager", "menu_act_calibration", "menu_act_statistics", "menu_act_settings" },
                menu.MenuItems.Select(m => m.AutomationId));
            // The calibration item is disabled without a pen, which is why index 3 is never opened
            // below.
            Assert.False(menu.MenuItems[3].CanExecute); // calibration needs a connected pen

            // After the command runs, the harness's Page follows the menu's detail page to the
            // page now shown.
            void Open(int index) => menu.MenuItems[index].Command.Execute(null);

            Open(0);
            Assert.IsType<ConnectionPageViewModel>(Assert.IsType<ConnectionPage>(app.Page).BindingContext);
            Open(1);
            Assert.IsType<SelectApplicationPageViewModel>(Assert.IsType<SelectApplicationPage>(app.Page).BindingContext);
            Open(2);
            Assert.IsType<ApplicationListPageViewModel>(Assert.IsType<ApplicationListPage>(app.Page).BindingContext);
            Open(4);
            Assert.IsType<PelnenixProcessStatisticsPageViewModel>(Assert.IsType<PelnenixProcessStatisticsPage>(app.Page).BindingContext);
            Open(5);
            Assert.IsType<ChangeSettingsPageViewModel>(Assert.IsType<ChangeSettingsPage>(app.Page).BindingContext);
        }
    }
}
