/*
 * iOS notification service stub. Both methods are empty, so nothing is scheduled or cancelled.
 */
#region

using System;

#endregion

namespace PushNotifications
{
    public class iOSPushService
        : IPushService
    {
        #region IPushService

        public void CreateLocalPush(string title, string body, DateTime fireTime)
        {
        }

        public void CancelAllLocalNotifications()
        {
        }

        #endregion
    }
}
