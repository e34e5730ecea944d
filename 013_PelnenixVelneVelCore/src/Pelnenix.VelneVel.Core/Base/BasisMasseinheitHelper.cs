/*
 * Maps the base unit reported by a calculation service to a localized unit label by checking the
 * micrometer, millimeter and centimeter cases in turn.
 */
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Properties;

namespace Pelnenix.VelneVel.Core.Base
{
    public static class BasisMasseinheitHelper
    {
        public static string GetUnit(ICalculationService calculationService)
        {
            Basiseinheit basisEinheit = calculationService.GetBasisMasseinheit();
            if (basisEinheit == Basiseinheit.AlgosRsBeUm)
            {
                return Resources.Micrometer;
            }
            else if (basisEinheit == Basiseinheit.AlgosRsBeMm)
            {
                return Resources.Millimeter;
            }
            else if (basisEinheit == Basiseinheit.AlgosRsBeCm)
            {
                return Resources.Centimeter;
            }
            // Any other base unit gives an empty string rather than an error.
            return "";
        }
    }
}
