// Stand-in for the Facebook SDK's app event names (Facebook.Unity.AppEventName) and a record of one logged event.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string ActivatedApp = "fb_mobile_activate_app";
        public const string Purchased = "fb_mobile_purchase";
        public const string SpentCredits = "fb_mobile_spent_credits";
    }

    public class LoggedAppEvent
    {
        public string Name;
        public float? ValueToSum;
        public string Currency;
        public Dictionary<string, object> Parameters;
    }
}
