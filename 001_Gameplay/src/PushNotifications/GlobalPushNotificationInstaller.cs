/*
 * Zenject installer that currently binds nothing.
 */
#region

using Zenject;

#endregion

namespace PushNotifications
{
    public class GlobalPushNotificationInstaller
        : Installer<GlobalPushNotificationInstaller>
    {
        #region Methods

        public override void InstallBindings()
        {
        }

        #endregion
    }
}
