/*
 * Sets up a chart trackball that floats a label for each series point, draws no line, and appears
 * where a touch starts. Any exception raised while showing it at that point is caught and written
 * to debug output, so the touch is handled without throwing.
 */
using System;
using Syncfusion.SfChart.XForms;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    public class CustomTrackballBehavior : ChartTrackballBehavior
    {
        public CustomTrackballBehavior()
        {
            ShowLabel = true;
            ShowLine = false;
            LabelDisplayMode = TrackballLabelDisplayMode.FloatAllPoints;
        }

        protected override void OnTouchDown(float pointX, float pointY)
        {
            try
            {
                Show(pointX, pointY);
            }
            catch (Exception ex)
            {
                LogManager.DebugWriteLine(String.Format("Error showin Trackball on Position x={0}, y={1}: {2}", pointX, pointY, ex), null);
            }
        }
    }
}
