/*
 * Holds the outcome of one statistics run: the messages in the order they were added, and one
 * validity flag each for s, x, v and the two limits. The flags start true and are cleared for
 * inputs the calculation rejects.
 */
using System.Collections.Generic;

namespace Pelnenix.VelneVel.UiData.PelnenixStatistics
{
    public class PelnenixProcessStatisticsResult : IPelnenixProcessStatisticsResult
    {
        private readonly List<string> _messages;

        public bool SState { get; set; }
        public bool XState { get; set; }
        public bool VState { get; set; }
        public bool OGWState { get; set; }
        public bool UGWState { get; set; }

        public PelnenixProcessStatisticsResult()
        {
            _messages = new List<string>();
            SState = true;
            XState = true;
            VState = true;
            OGWState = true;
            UGWState = true;
        }

        public void AddMessage(string msg)
        {
            _messages.Add(msg);
        }

        public List<string> GetMessages()
        {
            // The live list is returned, so changes made by a caller show up in this result.
            return _messages;
        }
    }
}
