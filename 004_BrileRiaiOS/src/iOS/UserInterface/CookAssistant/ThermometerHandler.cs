/*
 * Connects the thermometer's view-model-facing properties to the layers that draw them. Each
 * setter forwards its value to one layer (progress, text, temperature or Bluetooth), and some
 * setters also keep a copy in a field; the layers then redraw themselves. AddLayersToThermometer
 * stacks the layers onto the view, each sized to the view's bounds. Taps on the view reach the
 * view model through HandleThermometerTapped.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using GalaSoft.MvvmLight.Command;
using BrileRia.Core.CookAssistant;
using BrileRia.Core.ToolBox;
using BrileRia.iOS.UserInterface.CookAssistant.Thermometer;
using BrileRia.Resources.Strings;
using BrileRia.Storage.Settings.TemperatureUnit;
using BrileRia.Utils;
using BrileRia.ViewModel.CookAssistantVM;
using LorriTorHobController.KitchenTimeService;
using UIKit;
using static BrileRia.Storage.Settings.TemperatureUnit.Unit;

namespace BrileRia.iOS.UserInterface.CookAssistant
{
    public class ThermometerHandler : IThermometer, IDisposable
    {
        private ThermometerView _thermometer;
        private ProgressLayer _progressLayer;
        private TextLayer _textLayer;
        private TemperatureLayer _temperatureLayer;
        private BluetoothLayer _bluetoothLayer;
        private CookAssistantViewModel _viewModel;
        private string _bluetoothSearchText;
        private bool _bluetoothSearchTextVisible;
        private TimeSpan _bluetoothCountDown;
        private PortableColor _color;
        private float _animationDuration;
        private ThermometerBluetoothState _thermometerBluetoothReception;

        public event EventHandler<bool> BluetoothVisibilityChanged;
        
        public CookAssistantViewModel ViewModel
        {
            set
            {
                _viewModel = value;
            }
        }

        public ThermometerHandler(ThermometerView thermometer)
        {
        }

        /// <summary>
        /// Layers are added in array order and later ones sit on top, so the progress arc is at the
        /// bottom and the text layer is topmost.
        /// </summary>
        private void AddLayersToThermometer()
        {
            CALayer[] layers = new CALayer[]
            {
                _progressLayer,
                _bluetoothLayer,
                _temperatureLayer,
                _textLayer
            };

            foreach (var layer in layers)
            {
                AddSubsequentLayer(layer);
            }

            _thermometer.SetNeedsDisplay();
        }

        public void Dispose()
        {
        }

        public int? CurrentTemperature

        {
            set
            {
                _temperatureLayer.CurrentTemperature = value;
            }
        }

        public int? TargetTemperature

        {
            set
            {
                _temperatureLayer.TargetTemperature = value;
            }
        }

        public Unit Unit

        {
            set
            {
                _temperatureLayer.TemperatureUnit = value;
            }
        }

        /// <summary>
        /// The double is narrowed to nfloat, and the progress layer turns it into an arc angle at
        /// about 0.047 radians per percent.
        /// </summary>
        public double ProgressPercent

        {
            set
            {
                _progressLayer.ProgressPercent = (nfloat)value;
            }
        }

        public ThermometerBluetoothReception BluetoothReception

        {
            set
            {
                _bluetoothLayer.BluetoothReception = value;
            }
        }

        /// <summary>
        /// The text is kept in a field as well as forwarded, as are the visibility flag and
        /// countdown below.
        /// </summary>
        public string BluetoothSearchText

        {
            set
            {
                _bluetoothSearchText = value;
                _bluetoothLayer.BluetoothSearchText = value;
            }
        }

        public bool BluetoothSearchTextVisible

        {
            set
            {
                _bluetoothSearchTextVisible = value;
                _bluetoothLayer.BluetoothSearchTextVisible = value;
            }
        }

        public TimeSpan BluetoothCountDown

        {
            set
            {
                _bluetoothCountDown = value;
                _bluetoothLayer.BluetoothCountDown = value;
            }
        }

        public ThermometerUpperText UpperTextKind
        {
            set
            {
                _textLayer.UpperTextKind = value;
            }
        }

        public string UpperText
        {
            set
            {
                _textLayer.UpperText = value;
            }
        }

        public TimeSpan? UpperTextTimeClock

        {
            set
            {
                _textLayer.UpperTextTimeClock = value;
            }
        }

        public bool BlinkTimeClock
        {
            set
            {
                _textLayer.BlinkTimeClock = value;
            }
        }

        public string LowerText
        {
            set
            {
                _textLayer.LowerText = value;
            }
        }

        /// <summary>
        /// The same color goes to both segments, so the progress arc is filled and stroked in one
        /// color.
        /// </summary>
        public PortableColor Color

        {
            set
            {
                _color = value;
                _progressLayer.Segment1Color = value.ToCG();
                _progressLayer.Segment2Color = value.ToCG();
            }
        }

        /// <summary>
        /// Sets the duration on the current CATransaction rather than on any layer, so it applies
        /// to implicit layer animations committed in that transaction.
        /// </summary>
        public float AnimationDuration

        {
            set
            {
                _animationDuration = value;
                CATransaction.AnimationDuration = value;
            }
        }

        /// <summary>
        /// The state is stored in _thermometerBluetoothReception and also pushed to the Bluetooth
        /// layer.
        /// </summary>
        public ThermometerBluetoothState BluetoothState

        {
            set
            {
                _thermometerBluetoothReception = value;
                _bluetoothLayer.BluetoothState = value;
            }
        }

        /// <summary>
        /// Null layers are skipped. Every other layer gets a frame at the origin covering the whole
        /// thermometer view, so all layers share one coordinate space.
        /// </summary>
        private void AddSubsequentLayer(CALayer layer)
        {
            if (layer != null)
            {
                layer.Frame = new CGRect(0, 0, _thermometer.Bounds.Width, _thermometer.Bounds.Height);
                _thermometer.Layer.AddSublayer(layer);
            }
        }

        /// <summary>
        /// Passes the tap location, in the thermometer view's coordinates, straight to the view
        /// model, which must be set through ViewModel first.
        /// </summary>
        private void HandleThermometerTapped(CGPoint point)
        {
            _viewModel.OnTapThermometer(point);
        }
    }
}
