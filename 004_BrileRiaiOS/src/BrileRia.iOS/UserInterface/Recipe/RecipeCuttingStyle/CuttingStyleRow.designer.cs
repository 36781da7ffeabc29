using System;
using Foundation;
using BrileRia.iOS.UserInterface.Components;
using BrileRia.Services;
using BrileRia.Services.Convert;
using BrileRia.ViewModel.RecipeVM;
using RecipeDatabaseClient.RecipePresentation;
using UIKit;

namespace BrileRia.iOS.UserInterface.Recipe.RecipeCuttingStyle
{

    [Register("CuttingStyleRow")]
    public class CuttingStyleRow : BrileRia.iOS.UserInterface.Components.CustomView, ICuttingStyleRow
    {
        static UINib Nib;
        const string ImageChecked = "checkbox_checked.png";
        const string ImageUnchecked = "checkbox_unchecked.png";
        private bool _checked;
        
        public UILabel CuttingStyleTitle => CuttingStyleLabel;

        public void Setup(CookSetupBaseRecipe setup)
        {
            CuttingStyleTitle.Text = setup.LocalizedName;
            CuttingStyleTitle.ReadableLabelPropertiesVariation(CuttingStyleTitle.Font.PointSize);
            AddGestureRecognizer(new UITapGestureRecognizer(() => { 
                
                //if a doublepress is made or in the installation from the device then dont jump to a new screen
                if (api_requests.doublePressed || GlobalSettings.States.IsInstallation) return;

                CuttingStyleSelected(this, setup);
                
            }));
        }

        public event EventHandler<CookSetupBaseRecipe> CuttingStyleSelected;

        public bool Checked
        {
            set
            {
                _checked = value;
                CheckboxImageView.Image = _checked ? UIImage.FromBundle(ImageChecked) 
                    : UIImage.FromBundle(ImageUnchecked);
            }
        }

        [Outlet]
        UIImageView CheckboxImageView { get; set; }

        [Outlet]
        UILabel CuttingStyleLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (CheckboxImageView != null)
            {
                CheckboxImageView.Dispose();
                CheckboxImageView = null;
            }

            if (CuttingStyleLabel != null)
            {
                CuttingStyleLabel.Dispose();
                CuttingStyleLabel = null;
            }
        }
    }
}
