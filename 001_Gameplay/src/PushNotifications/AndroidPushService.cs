/*
 * Android local notifications through SimpleAndroidNotifications. A push is scheduled as a delay
 * from now, shown with the app icon, gray colour and small notify icon. Cancelling removes all
 * scheduled notifications.
 */
#region

using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

#endregion

namespace PushNotifications
{
    public sealed class AndroidPushService : IPushService
    {
        #region IPushService

        public void CreateLocalPush(string title, string body, DateTime fireTime)
        {
            // Times at or before now are skipped, so the delay passed on is always positive. A
            // fireTime one day ahead gives a 24-hour delay.
            if (fireTime.CompareTo(DateTime.Now) <= 0)
            {
                return;
            }

            NotificationManager.SendWithAppIcon(
                fireTime - DateTime.Now,
                title,
                body,
                Color.gray,
                NotificationIcon.notifyiconsmall
            );
        }

        public void CancelAllLocalNotifications()
        {
            NotificationManager.CancelAll();
        }

        #endregion
    }
}
