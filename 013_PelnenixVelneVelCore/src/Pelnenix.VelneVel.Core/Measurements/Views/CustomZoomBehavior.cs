/*
 * Sets up chart zoom and pan so that zooming acts only on the X axis and panning is turned on.
 * Scroll gestures are handed unchanged to the base behavior.
 */
using Syncfusion.SfChart.XForms;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    public class CustomZoomBehavior : ChartZoomPanBehavior
    {
        public CustomZoomBehavior()
        {
            ZoomMode = ZoomMode.X;
            EnablePanning = true;
        }

        protected override void OnScroll(float pointX, float pointY, float distanceX, float distanceY)
        {
            base.OnScroll(pointX, pointY, distanceX, distanceY);
        }
    }
}
