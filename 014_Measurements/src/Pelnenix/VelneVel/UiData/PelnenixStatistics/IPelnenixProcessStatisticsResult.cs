/*
 * Contract for a result that holds five boolean state flags and a list of messages added one at a
 * time.
 */
using System.Collections.Generic;

namespace Pelnenix.VelneVel.UiData.PelnenixStatistics
{
    public interface IPelnenixProcessStatisticsResult
    {
        bool OGWState { get;set; }
        bool SState { get; set; }
        bool UGWState { get; set;}
        bool VState { get; set; }
        bool XState { get; set; }
        void AddMessage(string msg);
        List<string> GetMessages();
    }
}
