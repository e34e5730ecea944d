/*
 * Edits the user name on its own page: OnNavigatedTo reads the current name and a save callback
 * from the navigation parameters. OK passes the edited name to that callback, then navigates back.
 */
using System;
using System.Windows.Input;
using Pelnenix.VelneVel.Core.Base.Prism;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
    public class ChangeUserPageViewModel : ViewModelBaseNavigationAware
    {
        private string _userName;
        /// <summary>
        /// Set only in OnNavigatedTo; SaveAndLeave fails with NullReferenceException if no callback
        /// was passed.
        /// </summary>
        private Action<string> _saveAction;

        public ChangeUserPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }

        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            UserName = this.GetObjectFromNavigationContext<string>(parameters);
            _saveAction = this.GetObjectFromNavigationContext<Action<string>>(parameters);
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
        }

        /// <summary>
        /// Each read builds a new command.
        /// </summary>
        public ICommand OkCommand => new DelegateCommand(SaveAndLeave);

        /// <summary>
        /// Saves through the callback before going back, so the caller's settings and menu show the
        /// new name on return.
        /// </summary>
        public void SaveAndLeave()
        {
            _saveAction.Invoke(UserName);
            NavigationService.GoBackAsync();
        }
    }
}
