using System.CodeDom.Compiler;
using Foundation;
using BrileRia.iOS.UserInterface.Components;
using BrileRia.iOS.UserInterface.Recipe.RecipeSectionEntry;
using BrileRia.Services.Convert;
using BrileRia.ViewModel.RecipeVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.Recipe.RecipeCategory
{

    [Register("RecipeCategoryView")]

    public class RecipeCategoryView : CustomView
    {
        static UINib Nib;
        public UILabel Title => TitleLabel;
        public UIStackView Sections => StackView;

        [Outlet]
        UIStackView StackView { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (StackView != null)
            {
                StackView.Dispose();
                StackView = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
