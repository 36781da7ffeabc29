using Foundation;
using System.CodeDom.Compiler;
using System.ComponentModel;
using UIKit;
using static BrileRia.Services.Const;

namespace BrileRia.iOS.UserInterface.Components.ActivityIndicator
{
    [DesignTimeVisible(true)]
    [Register ("ActivityIndicatorView")]
    public class ActivityIndicatorView : CustomView
    {
		private static UINib Nib;

		private void Setup()
		{
			BackgroundColor = UIColor.FromRGB(DefaultColor, DefaultColor, DefaultColor);
			IndicatorView.ActivityIndicatorViewStyle = UIActivityIndicatorViewStyle.White;
			IndicatorView.Center = Center;

			Hidden = true;
		}

        [Outlet]
        UIActivityIndicatorView IndicatorView { get; set; }

        [Outlet]
        UIVisualEffectView VisualEffectView { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (IndicatorView != null)
            {
                IndicatorView.Dispose();
                IndicatorView = null;
            }

            if (VisualEffectView != null)
            {
                VisualEffectView.Dispose();
                VisualEffectView = null;
            }
        }
    }
}
