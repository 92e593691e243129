/*
 * Contract for scheduling a titled local notification at a fire time and cancelling all of them.
 */
using System;
namespace PushNotifications
{
    public interface IPushService
    {
        void CreateLocalPush(string title, string body, DateTime fireTime);
        void CancelAllLocalNotifications();
    }
}
