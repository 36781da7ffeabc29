using Foundation;
using BrileRia.Services;
using BrileRia.ViewModel.RecipeVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.Recipe.RecipeParameter
{

    [Register("RecipeParameterView")]
    public class RecipeParameterView : Components.CustomView, IParameterView
    {
        private static UINib _nib;
        private System.Action _adjustParameterAction;
        private UITapGestureRecognizer _uIGestureRecognizer;

        // Image View Adjust Parameter
        private UIImageView _adjustParameterImageView => AdjustImageView;

        private UILabel _parameterKeyTitle => ParameterKeyLabelView;
        private UILabel _parameterValueTitle => ParameterValueLabelView;

        public override CoreGraphics.CGSize IntrinsicContentSize => new CoreGraphics.CGSize(192f, 192f);

        public void SetOrUpdate(string key, object value, System.Action[] actions = null, bool[] allowAction = null)
        {
            if(_parameterKeyTitle == null) return;
            _parameterKeyTitle.Text = key;
            _parameterValueTitle.Text = Convert.ValueToStringForParamTitle(value, value is string);
            if (actions is null || value is string) return;
            for (var index = 0; index < actions.Length; index++)
            {
                ButtonAdjustVisibility(allowAction?[index] == false, actions[index]);
            }
        }

        public void ButtonAdjustVisibility(bool visible, System.Action adjustAction = null)
        {
            _adjustParameterImageView.Hidden = visible;
            if (adjustAction != null)
            {
                AddGuestureRecognizerParameterAdjustment(adjustAction);                
            }
        }

        public void SetOrUpdateValue(object value)
        {
            if (_parameterKeyTitle == null) return;
            _parameterValueTitle.Hidden = true;
            _parameterValueTitle.Text = Convert.ValueToStringForParamTitle(value, value is string);
        }

        private void AddGuestureRecognizerParameterAdjustment(System.Action adjustAction = null)
        {
            try
            {
                _adjustParameterAction = adjustAction;
                if (_uIGestureRecognizer != null) return;

                // add the delgate, the action for clicking on the unit and set the action in the recipe direction
                _adjustParameterImageView.UserInteractionEnabled = true;
                _uIGestureRecognizer = new UITapGestureRecognizer(() =>
                {
                    // if double tab! on one of the parameters 
                    if (api_requests.doublePressed)
                    {
                        Utility.ShowToast("Double Press not allowed");
                    }
                    else
                    {
                        _parameterValueTitle.Hidden = false;
                        _adjustParameterAction?.Invoke();
                    }

                });

                _adjustParameterImageView.AddGestureRecognizer(_uIGestureRecognizer);
            }
            catch (System.Exception e) { Utility.ShowToast("Screenviewcontroller Exception: \n\n" + e.ToString(), false); }
        }

        [Outlet]
        UIImageView AdjustImageView { get; set; }

        [Outlet]
        UILabel ParameterKeyLabelView { get; set; }

        [Outlet]
        UILabel ParameterValueLabelView { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (AdjustImageView != null)
            {
                AdjustImageView.Dispose();
                AdjustImageView = null;
            }

            if (ParameterKeyLabelView != null)
            {
                ParameterKeyLabelView.Dispose();
                ParameterKeyLabelView = null;
            }

            if (ParameterValueLabelView != null)
            {
                ParameterValueLabelView.Dispose();
                ParameterValueLabelView = null;
            }
        }
    }
}
