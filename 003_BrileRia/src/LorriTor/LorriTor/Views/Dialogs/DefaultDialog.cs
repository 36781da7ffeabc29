/*
 * Shows one "no internet" dialog with retry and cancel buttons. The static field holds the open
 * dialog, so further calls do nothing while it is open.
 */
using System;
using BrileRia.I18n;

namespace BrileRia.Views.Dialogs
{
    public static class DefaultDialog
    {
        private static IDialog _dialog;

        public static void ShowNoInternetConnection(Action retryButtonAction, Action cancelButtonAction = null)
        {
            if (_dialog != null)
                return;

            _dialog = DialogService.ShowMessage(I18nString.GetInstance().Get("Oops, e", "Oops, error"),
                I18nString.GetInstance().Get("ONLINE_ERROR_MESSAGE", "No internet connection."), I18nString.GetInstance().Get("RETRY", "Retry"), I18nString.GetInstance().Get("CANCEL", "Cancel"), () =>
                {
                    // The field is cleared before the action runs, so a retry that fails can call
                    // ShowNoInternetConnection again and get a new dialog.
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
