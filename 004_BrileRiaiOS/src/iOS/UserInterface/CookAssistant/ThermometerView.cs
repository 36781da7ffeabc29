/*
 * A registered drawing view for the thermometer that reports taps to a caller-supplied action,
 * passing the tap point in the view's own coordinates.
 */
using System;
using CoreGraphics;
using Foundation;
using BrileRia.iOS.UserInterface.CookAssistant.Thermometer;
using UIKit;

namespace BrileRia.iOS.UserInterface.CookAssistant
{
    [Register("ThermometerView")]
    public class ThermometerView : Components.DrawingView
    {
        public void SetupGestureRecognizer(Action<CGPoint> tappedAction)
        {
            var bluetoothGestureRecognizer = new UITapGestureRecognizer(t =>
            {
                CGPoint point = t.LocationInView(t.View);

                tappedAction(point);
            });

            // Each call adds another recognizer, so calling this twice runs both actions on a
            // single tap.
            AddGestureRecognizer(bluetoothGestureRecognizer);
        }
    }
}
