/*
 * Builds a generic cooktop layout from a zone count of one to five by calling the base AddZone
 * with x, y and radius values between 0 and 1. Mirrored positions use 1 - margin, and the
 * five-zone layout reuses the four-corner one with smaller values before adding a centre zone.
 */
using DataModel.Cooktop;

namespace BrileRia.Core.Cooktop
{
    public class DynamicCooktop : BaseCooktop
    {
        public const double ZoneRadius = 0.17;
        public override string ImageName { get; }

        protected override double ImageHeight { get; }

        protected override double ImageWidth { get; }

        public DynamicCooktop(int zones)
        {
            // A count outside 1–5 matches no case, so the cooktop is left with no zones.
            switch (zones)
            {
                case 1:
                    SetupCooktop1();
                    break;
                case 2:
                    SetupCooktop2();
                    break;
                case 3:
                    SetupCooktop3();
                    break;
                case 4:
                    SetupCooktop4();
                    break;
                case 5:
                    SetupCooktop5();
                    break;
            }
        }

        private void SetupCooktop1()
        {
            AddZone(0.5, 0.5, ZoneRadius);
        }

        private void SetupCooktop2()
        {
            AddZone(0.27, 0.5, ZoneRadius);
            AddZone(0.73, 0.5, ZoneRadius);
        }

        private void SetupCooktop3()
        {
            AddZone(0.27, 0.27, ZoneRadius);
            AddZone(0.27, 0.73, ZoneRadius);
            AddZone(0.73, 0.5, ZoneRadius);
        }

        private void SetupCooktop4(double margin = 0.27, double zoneRadius = ZoneRadius)
        {
            // With the default margin 0.27 the zones sit at (0.27, 0.27), (0.27, 0.73), (0.73,
            // 0.27) and (0.73, 0.73).
            AddZone(margin, margin, zoneRadius);
            AddZone(margin, 1 - margin, zoneRadius);
            AddZone(1 - margin, margin, zoneRadius);
            AddZone(1 - margin, 1 - margin, zoneRadius);
        }

        private void SetupCooktop5()
        {
            // Margin 0.2 moves the corners to 0.2 and 0.8, so each corner is 0.3 from the 0.5
            // centre on both axes, with radius 0.14 zones.
            SetupCooktop4(0.2, 0.14);
            AddZone(0.5, 0.5, 0.14);
        }
    }
}
