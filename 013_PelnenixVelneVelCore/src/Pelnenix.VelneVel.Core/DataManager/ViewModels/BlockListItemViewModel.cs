/*
 * Holds one row of a selectable list: the id and name go to the base class, and this class adds a
 * position index, a measurement count and picture and comment flags.
 */
using Pelnenix.VelneVel.Core.ViewModels;
using Prism.Commands;

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels {
    public class BlockListItemViewModel : SelectableListItemViewModel {
        private int _measurementCount;

        /// <summary>
        /// The index and both flags have private setters, so they are fixed after construction.
        /// Only MeasurementCount can change later.
        /// </summary>
        public BlockListItemViewModel(int id, int index, string name, int measurementCount, bool hasPicture,
            bool hasComment) :
                base(id, name) {
            Index = index;
            MeasurementCount = measurementCount;
            HasPicture = hasPicture;
            HasComment = hasComment;
        }

        public int MeasurementCount { get { return _measurementCount; } set { SetProperty(ref _measurementCount, value); } }

        /// <summary>
        /// Formatted on each read as the count, a space and the localized label, so 12 gives "12 "
        /// followed by the resource text.
        /// </summary>
        public string MeasurementCountText => $"{MeasurementCount} {Properties.Resources.all_measurements}";

        public int Index { get; private set; }

        public bool HasPicture { get; private set; }

        public bool HasComment { get; private set; }
    }
}
