namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    ///    Fehler /  Meldungen, die nicht bei der SRS-XXX.Calc() 
    ///    sondern beim Start bzw. Stop geliefert werden
    /// </summary>
    public enum AlgoSrsCalcMsg
    {
        /// <summary>
        /// Values come from declaration order starting at 0. The numbers in the trailing comments
        /// hold only while no member is inserted, removed or reordered, so add new members at the
        /// end.
        /// </summary>
        AlgosRSCalcOK = 0,              // 00  /* es ist alles in Ordnung */
        AlgosRSCalcUnknown,             // 01  /* Problem ganz unbekannt */
        AlgosRSRuleUnknown,             // 02  /* Regelsatz ist unbekannt */

        // Xn-Norm. Warnungen / Fehler:  Test Werk : 16

        AlgosRSCalcXnENormierung,       // 03  /* mit den Normierungswerten kann die Korrektur nicht berechnet werden */
        /// <summary>
        /// Each group (Xn, D, K, A) has its own member for missing normalization. A caller testing
        /// for that case has to check all four values: 4, 10, 22 and 27.
        /// </summary>
        AlgosRSCalcXnNorule,            // 04  /* noch nicht alle Schichten vollständig normiert (Countrate==0); Messung nicht möglich */
        AlgosRSCalcXnEx0Xs0,            // 05  /* Grundmaterial-Impulszahl == Bezugsmaterial-Impulszahl == 0 -> fataler Fehler */
        AlgosRSCalcXnEx0Xs,             // 06  /* Grundmaterial-Impulszahl == 0 -> Problem mit Kanal-A */
        AlgosRSCalcXnEPhi0Phis,         // 07  /* Xs == Xn0 -> zu wenige Schichten normiert */
        AlgosRSCalcXnEPhi00,            // 08  /* Xn0 == XI -> Schichtenergiebereich des Kanal wahrscheinlich fehlerhaft normiert */
        AlgosRSCalcXnEPhi0,             // 09  /* Xs == XI -> Grundmaterial kann so nicht bestimmt werden */

        // D-Norm. Warnungen / Fehler:  Test Werk : 8

        AlgosRSCalcDeNorule,            // 10  /* noch nicht alle Schichten vollständig normiert (Countrate==0); Messung nicht möglich */
        /// <summary>
        /// By the trailing comments, 11, 13 and 14 mean no measurement is possible, while 12 and 15
        /// to 17 still give a measurement, only a less precise one.
        /// </summary>
        AlgosRSCalcDeXn099999,          // 11  /* Xp und X4 sehr dicht beieinander ( < 0,0001) --> Messung nicht möglich ) */
        AlgosRSCalcDeXn0001,            // 12  /* Xp und X4 dicht beieinander ( < 0,0001) --> ungenaue Messung ) */
        AlgosRSCalcDey0,                // 13  /* y < 0 - zu viel Xn abgezogen xx  Messung nicht möglich ) */
        AlgosRSCalcDeXnNegativ,         // 14  /* Xn < 0 ; Messung nicht möglich ) */
        AlgosRSCalcDeXn09998,           // 15  /* Xp und X4 sehr dicht beieinander ( < 0,00098) --> ungenaue Messung ) */
        AlgosRSCalcDeXnmagnaSignif,     // 16  /* Kanal M liefert schwaches Signal - ungenaue Messung ) */
        AlgosRSCalcDeXneddySignif,      // 17  /* Kanal W liefert schwaches Signal - ungenaue Messung ) */
        AlgosRSCalcDeDtsOben,           // 18  /* dts --> dt oberhalb k1aktuell */
        AlgosRSCalcDeDtsUnten,          // 19  /* dts --> dt unter halb k5aktuell */
        AlgosRSCalcDeMastkalFehlt,      // 20  /* k1 oder k5 nicht wie - bitte Raster-Master neu kalibrieren */
        AlgosRSCalcDeFestgezurrt,       // 21  /* Messung nicht möglich, Gruppe noch im Normmodus firstgezurrt) */

        // Korrelationskoeffizient Warnungen / Fehler : Test Werk : 4

        AlgosRSCalcKeNorule,            // 22  /* noch nicht alle Schichten vollständig normiert (Countrate==0); Messung nicht möglich */
        /// <summary>
        /// 23 and 24 are warnings: the missing Beta is replaced by 1.0 and calculation goes on. 25
        /// and 26 both deliver the 99..9 placeholder, which the caller must discard.
        /// </summary>
        AlgosRSCalcKeBeta10,            // 23  /* Beta1 nicht gesetzt; wird auf 1.0 gesetzt */
        AlgosRSCalcKeBeta20,            // 24  /* Beta2 nicht gesetzt; wird auf 1.0 gesetzt */
        AlgosRSCalcKeAnzkorrstd1,       // 25  /* die anz_korr_std ist <= 1; Rechnen unmöglich; es wird ein wert von 99..9 geliefert -> diesen Istwert verwerfen */
        AlgosRSCalcKeAnzkorrstd4,       // 26  /* die anz_korr_std ist <= 4; Rechnen möglich > es wird aber nur ein wert von 99..9 geliefert -> diesen Istwert verwerfen */

        // A-Messung

        AlgosRSCalcAeNorule,            // 27  /* noch nicht alle Schichten vollständig normiert; Messung nicht möglich */
        /// <summary>
        /// As the last member (value 28), members added after it leave every earlier value
        /// unchanged.
        /// </summary>
        AlgosRSCalcAMessbereich         // 28
    }
}
