// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): scheduled notifications are kept in NotificationManager.Scheduled and printed as "[Notification] <delay> <title>: <message>".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        notifyiconsmall
    }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public Color SmallIconColor;
        public NotificationIcon SmallIcon;
    }

    public static class NotificationManager
    {
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        private static int lastId;

        /// <summary>
        /// Nothing is shown when the delay passes here; the entry stays in Scheduled until
        /// CancelAll, whereas on Android the plugin posts the notification once its delay is over.
        /// </summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.notifyiconsmall)
        {
            var notification = new NotificationParams
            {
                Id = ++lastId,
                Delay = delay,
                Title = title,
                Message = message,
                SmallIconColor = smallIconColor,
                SmallIcon = smallIcon
            };
            Scheduled.Add(notification);
            Console.WriteLine("[Notification] " + TimeSpan.FromSeconds(Math.Round(delay.TotalSeconds)) + " " + title + ": " + message);
            return notification.Id;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Console.WriteLine("[Notification] cancel all");
        }
    }
}
