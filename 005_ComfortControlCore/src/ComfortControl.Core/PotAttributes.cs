/*
 * Pot mass in kilograms, radius and height in metres, plus cooling coefficients.
 */
namespace ComfortControl
{
    public struct PotAttributes
    {
        public float Mass_kg;
        public float Radius_m;
        public float Height_m;

        public PotCoolingCoefficients CoolCoeff;
    }
}
