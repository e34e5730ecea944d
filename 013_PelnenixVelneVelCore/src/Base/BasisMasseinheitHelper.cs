using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Properties;

namespace Pelnenix.VelneVel.Core.Base
{
    public static class BasisMasseinheitHelper
    {
        public static string GetUnit(ICalculationService calculationService)
        {
            Basiseinheit basisEinheit = calculationService.GetBasisMasseinheit();
            if (basisEinheit == Basiseinheit.Mikrometer)
            {
                return Resources.Micrometer;
            }
            else if (basisEinheit == Basiseinheit.Millimeter)
            {
                return Resources.Millimeter;
            }
            else if (basisEinheit == Basiseinheit.Centimeter)
            {
                return Resources.Centimeter;
            }
            return "";
        }
    }
}
