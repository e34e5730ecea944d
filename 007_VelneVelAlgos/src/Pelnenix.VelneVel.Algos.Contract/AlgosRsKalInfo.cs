using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Calibration counterpart of AlgoSRS_NormInfo. Its counts are Int32 where the normalization
    /// struct uses Int16, so copying between the two needs a narrowing cast. In the default value
    /// of this struct, every sequence is null and every flag is false.
    /// </summary>
    public struct AlgosRsKalInfo
    {
        public bool bNeedsTempKorr;                              // Sollte Temperatur gemessen werden
        public bool bDuplexSpezial;                              // Schichtdickenmessung, Kalibrierung, Duplex Spezialfunktion
        public bool bIsDuplex;                                   // Goldene Schicht Messung mit 2 Kanälen aktiv

        public IEnumerable<bool> bIsKalibriert;                  // sind alle Kalibriert
        public Int32 nKorrkal;                                   // welche Kalibriertiefe bisher aktiv
        public Int32 nX;                                         // wie viele Schichten
        public Int32 nXn;                                        // wie viele Xn-Schichten
        public Int32 nD;                                         // wie viele D Informationen
        public Int32 nK;                                         // wie viele Schichten + K
        public Int32 nA;                                         // wie viele A-Informationen
        /// <summary>
        /// KalAnzeige and NormAnzeige both start at 100 in the same order, so a raw value maps to
        /// the matching member of the other enum.
        /// </summary>
        public IEnumerable<KalAnzeige> AnzeigeArt;              // wie ist die Skalierung in Schicht 1+2
        public Int32 nGruppen;                                   // wie viele Gruppen gibt es
        public IEnumerable<Int32> MaxStd;                        // wie viele Standards pro Gruppe ist möglich
        public IEnumerable<Int32> AnzeigeNachkommaFix;           // wie viele Nachkommstellen pro Gruppe angeben
        public IEnumerable<Int32> nKalibrierungswerte;           // wieviel Kalibrierungswerte pro Schicht bt Gruppe
        public IEnumerable<string> NameOfCalibration;            // Name der Normierung
        public IEnumerable<IEnumerable<String>> MaterialOfCalibrationSteps;   // Material in der Normierung
    }
}
