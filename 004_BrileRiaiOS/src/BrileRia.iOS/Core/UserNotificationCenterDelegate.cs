using System;
using Foundation;
using UserNotifications;

namespace BrileRia.iOS.Core
{
    public class UserNotificationCenterDelegate : UNUserNotificationCenterDelegate
    {
        #region Overrides
        // Called when a notification is delivered to a foreground app.
        public override void WillPresentNotification(UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
        {
            completionHandler(UNNotificationPresentationOptions.Alert);
        }

        // Called to let your app know which action was selected by the user for a given notification.
        public override void DidReceiveNotificationResponse(UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler)
        {
            string actionType = null;

            if (response.IsCustomAction)
            {
                actionType = response.ActionIdentifier;
            }
            else
            {
                switch (response.ActionIdentifier)
                {
                    case var customAction when customAction.EndsWith(NotificationActionPrefix.CustomActionSuffix):
                        // handle external handler
                        actionType = customAction;
                        break;
                    default:
                        break;
                }
            }

            CustomActionManager.Instance.Process(actionType);

            // Inform caller it has been handled
            completionHandler();
        }
        #endregion
    }
}
