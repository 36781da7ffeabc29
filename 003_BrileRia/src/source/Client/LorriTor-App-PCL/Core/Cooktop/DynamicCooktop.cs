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
        }

        private void SetupCooktop2()
        {
        }

        private void SetupCooktop3()
        {
        }

        private void SetupCooktop4(double margin = 0.27, double zoneRadius = ZoneRadius)
        {

        }

        private void SetupCooktop5()
        {

        }
    }
}
