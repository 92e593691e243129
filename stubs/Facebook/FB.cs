// Stand-in for the Facebook SDK's FB class (Facebook.Unity): Init succeeds, login gives a token for one fixed local user, a share gets a new post id, and every app event or purchase is kept in FB.LoggedEvents and printed as "[FB] ...".
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public static class FB
    {
        public const string LocalUserId = "100000000000001";

        public static readonly List<LoggedAppEvent> LoggedEvents = new List<LoggedAppEvent>();

        private static int postCount;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// The callback runs at once and onHideUnity is never called here; the SDK calls
        /// onHideUnity whenever one of its dialogs covers or uncovers the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Console.WriteLine("[FB] init");
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            Record(AppEventName.ActivatedApp, null, null, null);
        }

        /// <summary>
        /// No dialog appears here: after Init the fixed user is logged in with every requested
        /// permission and never cancels, while in the SDK the user answers a login dialog and may
        /// decline.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var result = new Result();
            if (!IsInitialized)
            {
                result.Error = "FB.Init has not been called";
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), LocalUserId,
                    DateTime.UtcNow.AddDays(60), permissions ?? Enumerable.Empty<string>());
                result.AccessToken = AccessToken.CurrentAccessToken;
                result.RawResult = "{\"user_id\":\"" + LocalUserId + "\",\"access_token\":\"" + result.AccessToken.TokenString + "\"}";
                Console.WriteLine("[FB] login " + LocalUserId);
            }
            if (callback != null)
                callback(result);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Console.WriteLine("[FB] logout");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Record(logEvent, valueToSum, null, parameters);
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Record(AppEventName.Purchased, logPurchase, currency ?? "USD", parameters);
        }

        /// <summary>
        /// No share dialog appears here and every argument but link and callback is ignored; in the
        /// SDK the user sees the post first and may cancel it.
        /// </summary>
        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "",
            string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            var result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "Not logged in";
            }
            else
            {
                postCount++;
                result.PostId = LocalUserId + "_" + postCount;
                result.RawResult = "{\"post_id\":\"" + result.PostId + "\"}";
                Console.WriteLine("[FB] share " + link + " -> " + result.PostId);
            }
            if (callback != null)
                callback(result);
        }

        private static void Record(string name, float? value, string currency, Dictionary<string, object> parameters)
        {
            LoggedEvents.Add(new LoggedAppEvent { Name = name, ValueToSum = value, Currency = currency, Parameters = parameters });
            var line = "[FB] " + name;
            if (value.HasValue)
                line += " " + value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (currency != null)
                line += " " + currency;
            if (parameters != null)
                line += " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine(line);
        }

        public static class Canvas
        {
            // Canvas payments belong to Facebook's web canvas; on this (mobile-like) host the call
            // answers with an error, as the SDK does outside a canvas.
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
                int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
                FacebookDelegate<IPayResult> callback = null)
            {
                Console.WriteLine("[FB] canvas pay " + product + " refused: not a canvas app");
                if (callback != null)
                    callback(new Result { Error = "Canvas payments are only available to Facebook canvas apps" });
            }
        }
    }
}
