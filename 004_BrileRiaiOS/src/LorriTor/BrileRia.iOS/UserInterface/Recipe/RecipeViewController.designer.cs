using Foundation;

namespace BrileRia.iOS.UserInterface.Recipe
{
    [Register("RecipeViewController")]
    partial class RecipeViewController
    {
        [Outlet]
        UIKit.UIView ActivityContainerView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint CategoriesTopBaseRecipeConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint CategoriesTopConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint CookwareChooserHeightConstraint { get; set; }

        [Outlet]
        UIKit.UIScrollView CookwareScrollView { get; set; }

        [Outlet]
        CookwareChooserStackView CookwareStackView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint CutParameterVSpaceConstraint { get; set; }

        [Outlet]
        UIKit.UIView CuttingStyleSelectorBackgroundView { get; set; }

        [Outlet]
        UIKit.UIStackView CuttingStyleSelectorStackView { get; set; }

        [Outlet]
        UIKit.UIView DifficultyContainerView { get; set; }

        [Outlet]
        UIKit.UIStackView DifficultyDurationContainerView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint DifficultyPersonVSpaceConstraint { get; set; }

        [Outlet]
        UIKit.UIView DurationContainerView { get; set; }

        [Outlet]
        UIKit.UILabel EnoughForLabel { get; set; }

        [Outlet]
        UIKit.UIButton FavoriteButton { get; set; }

        [Outlet]
        UIKit.UIImageView FavoriteImageView { get; set; }

        [Outlet]
        UIKit.UIView FeedbackButton { get; set; }

        [Outlet]
        UIKit.UIView FeedbackOriginContainer { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint ImageHeightCompactConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint ImageHeightRegularConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint ImageHeightZeroConstraint { get; set; }

        [Outlet]
        UIKit.UIActivityIndicatorView ImageLoadingAIView { get; set; }

        [Outlet]
        UIKit.UIButton InfoButton { get; set; }

        [Outlet]
        UIKit.UIView NoteContainer { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint NoteContainerHeightConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint NoteContainerTopConstraint { get; set; }

        [Outlet]
        UIKit.UILabel NoteContentLabel { get; set; }

        [Outlet]
        UIKit.UILabel NoteTitleLabel { get; set; }

        [Outlet]
        UIKit.UIView NutriCollapsibleContainer { get; set; }

        [Outlet]
        UIKit.UIView NutriContainer { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint NutriContentBottomConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint NutriContentMinWidthConstraint { get; set; }

        [Outlet]
        UIKit.UITextView NutriContentTextView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint NutriContentTopConstraint { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint NutriImageBorderHeightConstraint { get; set; }

        [Outlet]
        UIKit.UIView NutriImageBorderView { get; set; }

        [Outlet]
        UIKit.UILabel NutriLabel { get; set; }

        [Outlet]
        UIKit.UIImageView NutriUpDownImageView { get; set; }

        [Outlet]
        UIKit.UILabel OriginText { get; set; }

        [Outlet]
        UIKit.UILabel OriginTitle { get; set; }

        [Outlet]
        UIKit.UIStackView ParameterStackView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint ParametersTrailingConstraint { get; set; }

        [Outlet]
        UIKit.UIStackView PersonNutriContainerView { get; set; }

        [Outlet]
        UIKit.UILabel PersonsLabel { get; set; }

        [Outlet]
        UIKit.UIButton PersonsMinusButton { get; set; }

        [Outlet]
        UIKit.UIButton PersonsPlusButton { get; set; }

        [Outlet]
        UIKit.UIStackView RecipeCategoriesStackView { get; set; }

        [Outlet]
        UIKit.UIImageView RecipeImageView { get; set; }

        [Outlet]
        UIKit.UILabel RecipeLabel { get; set; }

        [Outlet]
        UIKit.UILabel RecipeTextLabel { get; set; }

        [Outlet]
        UIKit.UIScrollView ScrollView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (ActivityContainerView != null) {
                ActivityContainerView.Dispose();
                ActivityContainerView = null;
            }

            if (CategoriesTopBaseRecipeConstraint != null) {
                CategoriesTopBaseRecipeConstraint.Dispose();
                CategoriesTopBaseRecipeConstraint = null;
            }

            if (CategoriesTopConstraint != null) {
                CategoriesTopConstraint.Dispose();
                CategoriesTopConstraint = null;
            }

            if (CookwareChooserHeightConstraint != null) {
                CookwareChooserHeightConstraint.Dispose();
                CookwareChooserHeightConstraint = null;
            }

            if (CookwareScrollView != null) {
                CookwareScrollView.Dispose();
                CookwareScrollView = null;
            }

            if (CookwareStackView != null) {
                CookwareStackView.Dispose();
                CookwareStackView = null;
            }

            if (CutParameterVSpaceConstraint != null) {
                CutParameterVSpaceConstraint.Dispose();
                CutParameterVSpaceConstraint = null;
            }

            if (CuttingStyleSelectorBackgroundView != null) {
                CuttingStyleSelectorBackgroundView.Dispose();
                CuttingStyleSelectorBackgroundView = null;
            }

            if (CuttingStyleSelectorStackView != null) {
                CuttingStyleSelectorStackView.Dispose();
                CuttingStyleSelectorStackView = null;
            }

            if (DifficultyContainerView != null) {
                DifficultyContainerView.Dispose();
                DifficultyContainerView = null;
            }

            if (DifficultyDurationContainerView != null) {
                DifficultyDurationContainerView.Dispose();
                DifficultyDurationContainerView = null;
            }

            if (DifficultyPersonVSpaceConstraint != null) {
                DifficultyPersonVSpaceConstraint.Dispose();
                DifficultyPersonVSpaceConstraint = null;
            }

            if (DurationContainerView != null) {
                DurationContainerView.Dispose();
                DurationContainerView = null;
            }

            if (EnoughForLabel != null) {
                EnoughForLabel.Dispose();
                EnoughForLabel = null;
            }

            if (FavoriteButton != null) {
                FavoriteButton.Dispose();
                FavoriteButton = null;
            }

            if (FavoriteImageView != null) {
                FavoriteImageView.Dispose();
                FavoriteImageView = null;
            }

            if (FeedbackButton != null) {
                FeedbackButton.Dispose();
                FeedbackButton = null;
            }

            if (FeedbackOriginContainer != null) {
                FeedbackOriginContainer.Dispose();
                FeedbackOriginContainer = null;
            }

            if (ImageHeightCompactConstraint != null) {
                ImageHeightCompactConstraint.Dispose();
                ImageHeightCompactConstraint = null;
            }

            if (ImageHeightRegularConstraint != null) {
                ImageHeightRegularConstraint.Dispose();
                ImageHeightRegularConstraint = null;
            }

            if (ImageHeightZeroConstraint != null) {
                ImageHeightZeroConstraint.Dispose();
                ImageHeightZeroConstraint = null;
            }

            if (ImageLoadingAIView != null) {
                ImageLoadingAIView.Dispose();
                ImageLoadingAIView = null;
            }

            if (InfoButton != null) {
                InfoButton.Dispose();
                InfoButton = null;
            }

            if (NoteContainer != null) {
                NoteContainer.Dispose();
                NoteContainer = null;
            }

            if (NoteContainerHeightConstraint != null) {
                NoteContainerHeightConstraint.Dispose();
                NoteContainerHeightConstraint = null;
            }

            if (NoteContainerTopConstraint != null) {
                NoteContainerTopConstraint.Dispose();
                NoteContainerTopConstraint = null;
            }

            if (NoteContentLabel != null) {
                NoteContentLabel.Dispose();
                NoteContentLabel = null;
            }

            if (NoteTitleLabel != null) {
                NoteTitleLabel.Dispose();
                NoteTitleLabel = null;
            }

            if (NutriCollapsibleContainer != null) {
                NutriCollapsibleContainer.Dispose();
                NutriCollapsibleContainer = null;
            }

            if (NutriContainer != null) {
                NutriContainer.Dispose();
                NutriContainer = null;
            }

            if (NutriContentBottomConstraint != null) {
                NutriContentBottomConstraint.Dispose();
                NutriContentBottomConstraint = null;
            }

            if (NutriContentMinWidthConstraint != null) {
                NutriContentMinWidthConstraint.Dispose();
                NutriContentMinWidthConstraint = null;
            }

            if (NutriContentTextView != null) {
                NutriContentTextView.Dispose();
                NutriContentTextView = null;
            }

            if (NutriContentTopConstraint != null) {
                NutriContentTopConstraint.Dispose();
                NutriContentTopConstraint = null;
            }

            if (NutriImageBorderHeightConstraint != null) {
                NutriImageBorderHeightConstraint.Dispose();
                NutriImageBorderHeightConstraint = null;
            }

            if (NutriImageBorderView != null) {
                NutriImageBorderView.Dispose();
                NutriImageBorderView = null;
            }

            if (NutriLabel != null) {
                NutriLabel.Dispose();
                NutriLabel = null;
            }

            if (NutriUpDownImageView != null) {
                NutriUpDownImageView.Dispose();
                NutriUpDownImageView = null;
            }

            if (OriginText != null) {
                OriginText.Dispose();
                OriginText = null;
            }

            if (OriginTitle != null) {
                OriginTitle.Dispose();
                OriginTitle = null;
            }

            if (ParameterStackView != null) {
                ParameterStackView.Dispose();
                ParameterStackView = null;
            }

            if (ParametersTrailingConstraint != null) {
                ParametersTrailingConstraint.Dispose();
                ParametersTrailingConstraint = null;
            }

            if (PersonNutriContainerView != null) {
                PersonNutriContainerView.Dispose();
                PersonNutriContainerView = null;
            }

            if (PersonsLabel != null) {
                PersonsLabel.Dispose();
                PersonsLabel = null;
            }

            if (PersonsMinusButton != null) {
                PersonsMinusButton.Dispose();
                PersonsMinusButton = null;
            }

            if (PersonsPlusButton != null) {
                PersonsPlusButton.Dispose();
                PersonsPlusButton = null;
            }

            if (RecipeCategoriesStackView != null) {
                RecipeCategoriesStackView.Dispose();
                RecipeCategoriesStackView = null;
            }

            if (RecipeImageView != null) {
                RecipeImageView.Dispose();
                RecipeImageView = null;
            }

            if (RecipeLabel != null) {
                RecipeLabel.Dispose();
                RecipeLabel = null;
            }

            if (RecipeTextLabel != null) {
                RecipeTextLabel.Dispose();
                RecipeTextLabel = null;
            }

            if (ScrollView != null) {
                ScrollView.Dispose();
                ScrollView = null;
            }
        }
    }
}
