/*
 * Value type that INormalization.GetInfo returns through an out parameter, bundling Int16 counts
 * with lists and sequences; it has no behavior.
 */
using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Algos.Contract
{
    public struct AlgoSRS_NormInfo
    {
        /// <summary>
        /// Copying this struct copies only the list references, so all copies share the same lists.
        /// </summary>
        public List<bool> bHasNormierungAufSchicht;
        public List<bool> bMesseLuft;
        public List<bool> bIsNormiert;
        public Int16 nNorm;
        public Int16 nX;
        public Int16 nXn;
        public Int16 nD;
        public Int16 nK;
        public Int16 nA;
        public IEnumerable<NormAnzeige> AnzeigeArt;
        public Int16 nGruppen;
        public IEnumerable<Int16> nStep;
        public IEnumerable<Int16> nNormierungswerte;
        public IEnumerable<String> NameOfNormalization;
        public IEnumerable<IEnumerable<String>> MaterialOfNormalizationSteps;
    }
}
