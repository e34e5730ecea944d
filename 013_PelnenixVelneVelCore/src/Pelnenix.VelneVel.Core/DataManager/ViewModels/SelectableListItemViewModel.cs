/*
 * Adds a selection flag to a list item and raises SelectedChanged on each assignment of Selected
 * so an owner can react.
 */
using System;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels
{
    public class SelectableListItemViewModel : ListItemViewModel
    {
        private bool _selected;

        public SelectableListItemViewModel(int id, string name) : base(id, name)
        {
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                SetProperty(ref _selected, value);
                // Fires even when the value is unchanged, after SetProperty has run.
                SelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedChanged;
    }
}
