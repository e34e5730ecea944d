/*
 * Holds the bindable state of one list entry: the command's availability is mirrored into
 * CanExecute, and a change of switch state raises an event on top of the property notification.
 * Every other constructor chains to the first one, which wires up the command, and then sets the
 * detail or the switch visibility.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.ViewModels
{
    /// <summary>
    /// An entry of a menu or settings list: caption, detail, image and the command run when it is tapped;
    /// optionally a switch whose state changes are reported by SwitchStateChanged.
    /// </summary>
    public class MenuItemViewModel : ListViewItemViewModelBase
    {
        private bool _canExecute;
        private bool _switchState;
        private bool _switchIsVisible;
        private bool _hasPicture;

        public MenuItemViewModel(string automationId, string caption, ImageSource imageKey, ICommand command)
            : base(automationId, caption, imageKey)
        {
            Command = command;
            // With a null command, CanExecute keeps its default of false.
            if (command != null)
            {
                // The handler queries CanExecute(null) again each time the command signals a
                // change. The line after it reads the value once, so it is correct before any
                // signal arrives.
                command.CanExecuteChanged += (sender, args) => CanExecute = command.CanExecute(null);
                CanExecute = command.CanExecute(null);
            }
        }

        public MenuItemViewModel(string automationId, string caption, string detail, ImageSource imageKey, ICommand command)
            : this(automationId, caption, imageKey, command)
        {
            Detail = detail;
        }

        public MenuItemViewModel(string automationId, string caption, ImageSource imageKey, ICommand command, bool switchIsVisible)
            : this(automationId, caption, imageKey, command)
        {
            SwitchIsVisible = switchIsVisible;
        }

        /// <summary>
        /// This overload chains through the detail constructor, so Detail is set first and
        /// SwitchIsVisible after it.
        /// </summary>
        public MenuItemViewModel(string automationId, string caption, ImageSource imageKey, ICommand command, bool switchIsVisible, string detail)
            : this(automationId, caption, detail, imageKey, command)
        {
            SwitchIsVisible = switchIsVisible;
        }

        public event EventHandler SwitchStateChanged;

        public ICommand Command { get; }

        public bool CanExecute
        {
            get { return _canExecute; }
            set { SetProperty(ref _canExecute, value); }
        }

        public bool SwitchState
        {
            get { return _switchState; }
            set
            {
                // The event fires only when SetProperty returns true, so assigning a value the
                // switch already has raises nothing.
                if (SetProperty(ref _switchState, value))
                {
                    SwitchStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool SwitchIsVisible
        {
            get { return _switchIsVisible; }
            set { SetProperty(ref _switchIsVisible, value); }
        }

        public bool HasPicture
        {
            get { return _hasPicture; }
            set { SetProperty(ref _hasPicture, value); }
        }
    }
}
