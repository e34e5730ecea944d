/*
 * Maps export decimal-place settings onto display precision levels.
 */
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Contract.Settings
{
    public static class EnumDecimalPlacesExtensions
    {
        /// <summary>
        /// Returns the DisplayPrecisions value of the same name, or null when no case matches.
        /// </summary>
        public static DisplayPrecisions? ConvertToDisplayPrecisions(this EnumDecimalPlaces dp)
        {
            DisplayPrecisions? result = null;

            // The switch matches by name, not by number, because the two enums are offset. Medium
            // is 2 here but 1 in DisplayPrecisions. FromApplication (0) and any undefined value
            // match no case, so the result stays null.
            switch (dp)
            {
                case EnumDecimalPlaces.Low:
                    result = DisplayPrecisions.Low;
                    break;
                case EnumDecimalPlaces.Medium:
                    result = DisplayPrecisions.Medium;
                    break;
                case EnumDecimalPlaces.High:
                    result = DisplayPrecisions.High;
                    break;
            }
            return result;
        }
    }
}
