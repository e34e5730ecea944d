/*
 * Syncfusion chart subclass that adds no members or behavior.
 */
using Syncfusion.SfChart.XForms;

namespace Pelnenix.VelneVel.Core.Controls  
{
    public class SfChartExt : SfChart
    {
        public SfChartExt()
        {
        }
    }
}
