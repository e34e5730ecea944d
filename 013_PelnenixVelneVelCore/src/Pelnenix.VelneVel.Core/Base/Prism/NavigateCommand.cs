using System;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Base.Prism
{
    /// <summary>
    /// Every constructor goes through FiNavigateAsync, so each navigation is logged and faulted
    /// navigations are tracked.
    /// </summary>
    public class NavigateCommand : DelegateCommand
    {
        /// <summary>
        /// Creates a new instance of <see cref="NavigateCommand"/> via the <see cref="INavigationService"/> and a <code>string</code> parameter pointing to the name of the view to navigate to.
        /// </summary>
        /// <param name="navigationService">A <see cref="INavigationService"/> that will perform navigate.</param>
        /// <param name="name">A <code>string</code> parameter containing the name of the view to navigate to.  The view must be registered with the IContainerRegistry first.</param>
        /// <param name="canExecuteMethod">To provide a CanExecute you must use the <see cref="NavigateCommand"/> constructor that takes this as an argument.</param>
        public NavigateCommand(INavigationService navigationService, string name, Func<bool> canExecuteMethod) 
            : base(async () => await navigationService.FiNavigateAsync(name), canExecuteMethod)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="NavigateCommand"/> via the <see cref="INavigationService"/> and a <code>string</code> parameter pointing to the name of the view to navigate to.
        /// </summary>
        /// <param name="navigationService">A <see cref="INavigationService"/> that will perform navigate.</param>
        /// <param name="name">A <code>string</code> parameter containing the name of the view to navigate to.  The view must be registered with the IContainerRegistry first.</param>
        public NavigateCommand(INavigationService navigationService, string name)
            : base(async () => await navigationService.FiNavigateAsync(name))
        { }
        
        /// <summary>
        /// parameterFunc runs on every execution, not at construction, so the parameters reflect
        /// state at that moment. A null function sends null parameters.
        /// </summary>
        public NavigateCommand(INavigationService navigationService, string name, Func<NavigationParameters> parameterFunc)
            : base(async () => await navigationService.FiNavigateAsync(name, parameterFunc?.Invoke()))
        { }
        
        /// <summary>
        /// Same as above, with canExecuteMethod controlling whether the command can run.
        /// </summary>
        public NavigateCommand(INavigationService navigationService, string name, Func<NavigationParameters> parameterFunc, Func<bool> canExecuteMethod)
            : base(async () => await navigationService.FiNavigateAsync(name, parameterFunc?.Invoke()), canExecuteMethod)
        { }
    }
}
