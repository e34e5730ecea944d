/*
 * Plain data holder for one calibration step: a title, plus up and down instruction texts with
 * matching images.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class CalibrationStep
    {
        public string Title { get; set; }
        public string UpInstruction { get; set; }
        public ImageSource UpImage;
        public string DownInstruction { get; set; }
        public ImageSource DownImage;
    }
}
