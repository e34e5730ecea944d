/*
 * One chart point: a value plus its overall position, its zero-based block position and its
 * position within the block, as filled in by ProductUi's chart refreshes.
 */
namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ReadingChartItem
    {
        public ReadingChartItem(int index, int blockNumber, int indexInBlock, 
            double value)
        {
            Index = index;
            BlockNumber = blockNumber;
            IndexInBlock = indexInBlock;
            Value = value;
        }

        public int Index { get; set; }
        public int BlockNumber { get; set; }
        public int IndexInBlock { get; set; }
        public double Value { get; set; }
    }
}
