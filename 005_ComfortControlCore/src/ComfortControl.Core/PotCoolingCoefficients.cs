/*
 * Three float coefficients, b0 to b2, held per pot in PotAttributes.CoolCoeff.
 */
namespace ComfortControl
{
    public struct PotCoolingCoefficients
    {
        public float b0;
        public float b1;
        public float b2;
    }
}
