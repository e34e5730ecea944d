/*
 * Bundles one group of readings from a pen device: raw X values and air X values as integers, the
 * double series Xn, D, K and A, and an error code for the group.
 */
using Pelnenix.VelneVel.Algos.Contract;
using System.Collections.Generic;

namespace DeviceCommunication.Contract.Messages
{
    public class NewValuesFromDeviceMessage
    {
        /// <summary>
        /// Zero is OK, two codes are positive, and the rest run consecutively from -1 (Unknown) to
        /// -26 (AMessbereich), so a code's sign alone separates these ranges.
        /// </summary>
        public enum ErrorCodes
        {
            DeXnmagnaSignif = 2,
            DeXneddySignif = 1,
            OK = 0,
            Unknown = -1,
            RuleUnknown = -2,
            XnENormierung = -3,
            XnNorule = -4,
            XnEx0Xs0 = -5,
            XnEx0Xs = -6,
            XnEPhi0Phis = -7,
            XnEPhi00 = -8,
            XnEPhi0 = -9,
            DeNorule = -10,
            DeXn099999 = -11,
            DeXn0001 = -12,
            Dey0 = -13,
            DeXnNegativ = -14,
            DeXn09998 = -15,
            DeDtsOben = -16,
            DeDtsUnten = -17,
            DeMastkalFehlt = -18,
            DeFestgezurrt = -19,
            KeNorule = -20,
            KeBeta10 = -21,
            KeBeta20 = -22,
            KeAnzkorrstd1 = -23,
            KeAnzkorrstd4 = -24,
            AeNorule = -25,
            AMessbereich = -26
        }

        /// <summary>
        /// Stores the sequences as given without enumerating or copying them, so a lazy sequence is
        /// evaluated again each time a subscriber enumerates it.
        /// </summary>
        public NewValuesFromDeviceMessage(IPenDevice device, int groupIndex, IEnumerable<int> xValues, IEnumerable<int> xAirValues, IEnumerable<double> xnValues, IEnumerable<double> dValues, IEnumerable<double> kValues, IEnumerable<double> aValues, ErrorCodes errorCode)
        {
            PenDevice = device;
            GroupIndex = groupIndex;
            XValues = xValues;
            this.XAirValues = xAirValues;
            this.XnValues = xnValues;
            this.DValues = dValues;
            this.KValues = kValues;
            this.AValues = aValues;
            ErrorCode = errorCode;
        }        

        public IPenDevice PenDevice { get; }

        /// <summary>
        /// Identifies the group these readings belong to.
        /// </summary>
        public int GroupIndex { get; }

        public IEnumerable<int> XValues { get; }

        public IEnumerable<int> XAirValues { get; }

        public IEnumerable<double> XnValues { get; }

        public IEnumerable<double> DValues { get; }

        public IEnumerable<double> KValues { get; }

        public IEnumerable<double> AValues { get; }

        public ErrorCodes ErrorCode { get; }
    }
}
