using System;

namespace BrileRia.Views.Dialogs
{
    public static class DefaultDialog
    {
        private static IDialog _dialog;

        public static void ShowNoInternetConnection(Action retryButtonAction, Action cancelButtonAction = null)
        {
            if (_dialog != null)
                return;

            _dialog = DialogService.ShowMessage(l("Oops, e"),
                l("ONLINE_ERROR_MESSAGE"), l("RETRY"), l("CANCEL"), () =>
                {
                    _dialog = null;
                    retryButtonAction.Invoke();
                }, () =>
                {
                    _dialog = null;
                    cancelButtonAction?.Invoke();
                }, true, false);
        }
    }
}
