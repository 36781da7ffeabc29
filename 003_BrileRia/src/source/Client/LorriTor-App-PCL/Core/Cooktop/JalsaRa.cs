/*
 * Defines fixed cooktop models, each giving its drawing size and adding its zones in its
 * constructor through the base AddZone, with the right-hand zones mirrored from the left by 1 -
 * ZoneX.
 */
namespace BrileRia.Core.Cooktop.JalsaRa
{
    public class CTI4T64 : BaseCooktop
    {
        protected override double ImageHeight => 337;
        protected override double ImageWidth => 751;

        public double ZoneX => 0.1319;
        public double ZoneYTop => 0.1283;
        public double ZoneYBottom => 0.732;

        public CTI4T64()
        {
            // The right column sits at 1 - 0.1319 = 0.8681, and the radius comes from the base
            // class.
            AddZone(ZoneX, ZoneYTop, ZoneRadius);
            AddZone(ZoneX, ZoneYBottom, ZoneRadius);
            AddZone(1 - ZoneX, ZoneYTop, ZoneRadius);
            AddZone(1 - ZoneX, ZoneYBottom, ZoneRadius);
        }
    }

    /// <summary>
    /// Takes the CTI4T64 image size and four-zone layout unchanged, as CTI4T84 does.
    /// </summary>
    public class CTI4T74 : CTI4T64
    {
        
    }

    public class CTI4T84 : CTI4T64
    {
        
    }

    public class CTI6T95 : BaseCooktop
    {
        protected override double ImageHeight => 370;
        protected override double ImageWidth => 894;

        public override double ZoneRadius => 0.13;

        public double ZoneX => 0.118629;
        public double ZoneYTop => 0.158;
        public double ZoneYBottom => 0.7014;

        /// <summary>
        /// The centre zone has its own position rather than 0.5 and is added third, between the
        /// left pair and the right pair.
        /// </summary>
        public double ZoneXCenter => 0.4828;

        public double ZoneYCenter => 0.4296;

        public override string ImageName => "cti6t95";

        public CTI6T95()
        {
            AddZone(ZoneX, ZoneYTop, ZoneRadius);
            AddZone(ZoneX, ZoneYBottom, ZoneRadius);
            AddZone(ZoneXCenter, ZoneYCenter, ZoneRadius);
            AddZone(1 - ZoneX, ZoneYTop, ZoneRadius);
            AddZone(1 - ZoneX, ZoneYBottom, ZoneRadius);
        }
    }
}
