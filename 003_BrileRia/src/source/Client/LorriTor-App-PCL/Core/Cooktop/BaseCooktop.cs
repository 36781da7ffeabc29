using System.Collections.Generic;
using System.Linq;
using BrileRia.Core.Cooktop.States;
using BrileRia.Core.CookProcessExtensions;
using BrileRia.Properties;
using BrileRia.Utils;
using ComfortControl.Facade;
using DataModel.Cooktop;
#if COOKTOP_COMMANDS // the other app's cooktop commands
using Command = DataModel.Cooktop.Command;
#endif
using Newtonsoft.Json;
#if COOKTOP_COMMANDS
using CommandResult = DataModel.Cooktop.CommandResult;
#endif

namespace BrileRia.Core.Cooktop
{
    using Device = Xamarin.Forms.Device;

    public abstract partial class BaseCooktop
    {
        public const double DefaultZoneRadius = 0.15;
        public const double ZoneRadiusOuterInner = 0.75;
        public const double ZoneOuterLineWidth = 0.05;
        public const double ZoneTextSize = 0.5;
        public const double ZoneTimeFirstLineTextSize = 0.4;
        public const double ZoneTimeSecondLineTextSize = 0.7;
        public const double ZoneImageHeight = 1;

        private readonly List<Zone> _zones;
        private readonly string _imageName;
        private CooktopSize _size;

        // [ImageHeight/ImageWidth]
        public double HeightWidthRatio => ImageHeight / ImageWidth;

        // [Height (in relation to 0.75 = height of image on grid)]
        public virtual double ZoneRadius => DefaultZoneRadius;

        // [Width (in relation to 1 = width of image on grid)]
        public double ZoneLineWidth => 0.03;

        // [Width (in relation to 1 = width of image on grid)]
        public double ZoneProgressLineWidth => 0.03;

        // [Height (absolute in points for labels)]
        public double ZoneNumberTextSize => 20;

#if COOKTOP_VIEW // the other app's cooktop view
        public double ZoneStatusTextSize => (ZoneNumberTextSize / CooktopView.FullSize) * _cooktopView.Height;
#endif

        // [Height (in relation to 0.75 = height of image on grid)]
        public double ZoneNumberTextY => Device.RuntimePlatform == Device.iOS ? 0.255 : 0.3;

        // [Height (in relation to 0.75 = height of image on grid)]
        public double ZonePotImageHeight => 0.15;

        // [Height (in relation to 0.75 = height of image on grid)]
        public double ZoneSoundImageHeight => 0.08;

        public double ZoneDurationImageHeight => 0.09;

        // [Height (in relation to 0.75 = height of image on grid)]
        public double ZonePotImageY => Device.RuntimePlatform == Device.iOS ? 0.24 : 0.32;

        public double ZoneDurationImageY => Device.RuntimePlatform == Device.iOS ? 0.33 : -0.325;

#if COOKTOP_VIEW
        public Zone SelectedZone => Zones.FirstOrDefault(zone => zone.IsDisplayed);
#endif

        public List<Zone> Zones => _zones;

        public virtual string ImageName => _imageName;

        public CooktopSize Size
        {
            set { _size = value; }
        }

        protected BaseCooktop()
        {
            _zones = new List<Zone>();
        }

        protected abstract double ImageHeight { get; }

        protected abstract double ImageWidth { get; }

        protected void AddZone(Zone zone)
        {
            _zones.Add(zone);
        }

        /// <summary>
        /// Adds a zone at the given place on the image (in relation to its width), numbered after the zones added before.
        /// </summary>
        protected void AddZone(double x, double y, double radius)
        {
            AddZone(new Zone(this)
            {
                ZoneNumber = _zones.Count + 1,
                ZoneIndex = _zones.Count,
                Size = new Zone.ZoneSize { X = x, Y = y, Radius = radius }
            });
        }

        /// <summary>
        /// Sets the lights of all zones from their states.
        /// </summary>
        public void UpdateLedState()
        {
            foreach (var zone in Zones)
            {
                zone.UpdateLedState();
            }
        }

#if COOK_CONTROLLER
        public void DisableNonGuidedZones()
        {
            foreach (var zone in Zones)
            {
                zone.DisableNonGuidedZones();
            }
        }
#endif

        public class CooktopSize
        {
            public const double Width = 1;
            public double Height;
        }
    }
}
