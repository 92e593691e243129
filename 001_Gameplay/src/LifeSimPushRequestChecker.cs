/*
 * Push request checker whose CheckPushRequest always returns false.
 */
using UnityEngine;
using PushNotifications;
using UserData;
using Object = System.Object;

public class LifeSimPushRequestChecker : IPushRequestChecker
{
    public bool CheckPushRequest()
    {
        return false;
    }
}
