/*
 * Single-method contract whose bool result reports a push request check.
 */
namespace PushNotifications
{
    public interface IPushRequestChecker
    {
        bool CheckPushRequest();
    }
}
