/*
 * Extends the block row with a block count, shown next to the measurement count and the picture
 * and comment flags it inherits.
 */
using Pelnenix.VelneVel.Core.ViewModels;

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels {
    public class ApplicationListItemViewModel : BlockListItemViewModel {
        private int _blockCount;

        /// <summary>
        /// The base index is fixed at 0 for every item of this type. The block count is set through
        /// its property setter rather than the field.
        /// </summary>
        public ApplicationListItemViewModel(int id, string name, int blockCount, int measurementCount, bool hasPicture,
            bool hasComment) :
                base(id, 0, name, measurementCount, hasPicture, hasComment)
                => BlockCount = blockCount;

        public int BlockCount { get { return _blockCount; } set { SetProperty(ref _blockCount, value); } }

        /// <summary>
        /// Rebuilt on each read, so a count of 3 gives "3 " followed by the localized resource
        /// text.
        /// </summary>
        public string BlockCountText => $"{BlockCount} {Properties.Resources.datamanager_act_sub_batches}";
    }
}
