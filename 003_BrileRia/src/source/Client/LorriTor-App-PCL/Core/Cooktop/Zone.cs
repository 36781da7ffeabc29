/*
 * Holds one cooking zone's number, index, levels, assistant and state, and derives the colours,
 * status text and light that the cooktop drawing shows from its state and alert. Setting State
 * raises StateChanged only when the value differs. Neither State nor AlertState updates the light,
 * so UpdateLedState must be called after changing either; otherwise LedState keeps its old value.
 * The colour properties chain: IconColor and ZoneCircleColor fall back to TextColor, and the
 * manager colours swap the chooser colours.
 */
using System;
using System.Dynamic;
using BrileRia.Core.Cooktop.States;
using BrileRia.Core.CookProcessExtensions;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Properties;
using BrileRia.Services.Settings;
using BrileRia.Utils;
using BrileRia.I18n;
using BrileRia.Views;
using DataModel.Cooktop;

namespace BrileRia.Core.Cooktop
{
    public class Zone
    {
        public enum ZoneState
        {
            FreeToUse,
            SelectedToCook,
            Cooking,
            ComfortCooking,
            CookingFinished
        }

        public enum ZoneAlertState
        {
            Off,
            BluetoothConnection,
            MessageAlert,
            MessageActive,
            ErrorAlert
        }

        public enum ZoneLedState
        {
            Off,
            On,
            Blinking
        }

        public class ZoneSize
        {
            public double X;
            public double Y;
            public double Radius;
        }

        /// <summary>
        /// The owning cooktop, fixed at construction.
        /// </summary>
        private readonly BaseCooktop _cooktop;
        private int _zoneNumber;
        private int _zoneIndex;
        private int _levels;
        private int _warmingLevels;
        private int _boostLevels;
        private int _power;
        private ZoneSize _size;
        private TimeSpan? _time;

        private ZoneState _zoneState;
        private ZoneAlertState _zoneAlertState;
        private Assistant assistant;

        public Zone(BaseCooktop cooktop)
        {
            _cooktop = cooktop;
        }

        public int ZoneNumber
        {
            get => _zoneNumber;
            set { _zoneNumber = value; }
        }

        public int ZoneIndex
        {
            get => _zoneIndex;
            set { _zoneIndex = value; }
        }

        public int Levels
        {
            get => _levels;
            set { _levels = value; }
        }

        public int WarmingLevels
        {
            set { _warmingLevels = value; }
        }

        public int BoostLevels
        {
            set { _boostLevels = value; }
        }

        public int Power
        {
            set { _power = value; }
        }

        public ZoneSize Size
        {
            set { _size = value; }
        }

        public TimeSpan? Time
        {
            set { _time = value; }
        }

        public ZoneState State
        {
            get => _zoneState;
            set
            {
                // Assigning the current state again does nothing, so handlers run only on real
                // transitions.
                if (_zoneState == value)
                {
                    return;
                }
                _zoneState = value;
                // Raised after the field changes, so handlers that read State see the new value;
                // with no subscriber nothing happens.
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The zone's state changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// The zone's light on the cooktop drawing: off while free, blinking while it waits to cook or tells
        /// something, on while cooking.
        /// </summary>
        public ZoneLedState LedState { get; private set; }

        /// <summary>
        /// Sets the zone's light from its state and alert.
        /// </summary>
        public void UpdateLedState()
        {
            // A free zone is Off even while an alert is set.
            if (_zoneState == ZoneState.FreeToUse)
            {
                LedState = ZoneLedState.Off;
            }
            else if (_zoneState == ZoneState.Cooking || _zoneState == ZoneState.ComfortCooking)
            {
                // For example, Cooking with MessageAlert gives Blinking, and Cooking with alert
                // Off gives On.
                LedState = _zoneAlertState == ZoneAlertState.Off ? ZoneLedState.On : ZoneLedState.Blinking;
            }
            else
            {
                // Reached for SelectedToCook and CookingFinished, which blink whatever the alert
                // is.
                LedState = ZoneLedState.Blinking;
            }
        }

        public ZoneAlertState AlertState
        {
            // Set-only and raises no event; ZoneStatusText reads the field directly, but LedState
            // changes only through UpdateLedState.
            set { _zoneAlertState = value; }
        }

        public Assistant Assistant
        {
            get => assistant;
            set { assistant = value; }
        }

        public PortableColor TextColor
        {
            get
            {
                PortableColor color;
                // Only ComfortCooking and CookingFinished get their own colour; FreeToUse,
                // SelectedToCook and Cooking all use CooktopBlue.
                switch (_zoneState)
                {
                    case ZoneState.ComfortCooking:
                        color = Colors.Amber;
                        break;
                    case ZoneState.CookingFinished:
                        color = Colors.Green;
                        break;
                    default:
                        color = Colors.CooktopBlue;
                        break;
                }
                return color;
            }
        }

        public PortableColor ZoneCircleColor
        {
            get
            {
                // Idle zones draw a light grey circle, while Cooking falls through to TextColor
                // and so gives CooktopBlue.
                if (_zoneState == ZoneState.FreeToUse || _zoneState == ZoneState.SelectedToCook)
                {
                    return Colors.LightGrey;
                }
                else
                {   
                    return TextColor;
                }
            }
        }

        public PortableColor IconColor
        {
            get
            {
                // Unlike the circle, the icon of a selected zone is already blue, and the icon of
                // a free zone is grey.
                if (_zoneState == ZoneState.SelectedToCook)
                {
                    return Colors.CooktopBlue;
                }
                else if (_zoneState == ZoneState.FreeToUse)
                {
                    return Colors.Grey;
                }
                else
                {   
                    return TextColor;
                }
            }
        }

        public PortableColor ZoneChoserInnerColor => Colors.White;
        public PortableColor ZoneChoserOuterColor => ZoneCircleColor;

        /// <summary>
        /// The manager view swaps the chooser's colours: its inner fill is the circle colour and
        /// its outer ring is white.
        /// </summary>
        public PortableColor ZoneManagerInnerColor => ZoneChoserOuterColor;
        public PortableColor ZoneManagerOuterColor => ZoneChoserInnerColor;

        /// <summary>
        /// Numbers are black only on a free zone and white in every other state.
        /// </summary>
        public PortableColor NumberTextColor => _zoneState == ZoneState.FreeToUse ? Colors.Black : Colors.White;

        public string ZoneStatusText
        {
            get
            {
                // An active alert takes precedence over the zone state, and alert Off falls
                // through to the state texts below.
                if (_zoneAlertState != ZoneAlertState.Off)
                {
                    switch (_zoneAlertState)
                    {
                        case ZoneAlertState.BluetoothConnection:
                            return I18nString.GetInstance().Get("ZoneAlertStateConnecting", "Connecting …");

                        case ZoneAlertState.ErrorAlert:
                        case ZoneAlertState.MessageActive:
                        case ZoneAlertState.MessageAlert:
                            // Display nothing. Comfort messages are shown when the device's number are touched.
                            return "";
                    }
                }
                // Only CookingFinished and SelectedToCook show text; FreeToUse, Cooking and
                // ComfortCooking return an empty string.
                switch (_zoneState)
                {
                    case ZoneState.CookingFinished:
                        return I18nString.GetInstance().Get("ZoneStateCookingFinishedZone", "Finished");

                    case ZoneState.SelectedToCook:
                        return I18nString.GetInstance().Get("ZoneStateSelectedToCookZone", "Selected");
                }
                return "";
            }
        }
    }
}
