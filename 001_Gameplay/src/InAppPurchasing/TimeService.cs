/*
 * Supplies a UTC time for subscription checks. Once a web request to the configured endpoint has
 * succeeded, GlobalUtcTime is the server time plus the real time elapsed since the response. Until
 * then it falls back to the device clock. The request is tried on Start and again after each scene
 * load, and no further attempts are made once it succeeds. WorldClockApiData is the JSON shape the
 * response is read into.
 */
using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;


namespace InAppPurchasing
{
    public class TimeService : MonoBehaviour
    {
        /// <summary>
        /// In seconds, the unit UnityWebRequest.timeout uses.
        /// </summary>
        private const int TimeRequestTimeout = 5;
        [SerializeField] private string timeRequestUrl = "http://worldclockapi.com/api/json/utc/now";

        private DateTime cachedRequestTime;
        private float cachedTimeSinceStartup;
        private bool timeRequestCompleted;
        private bool timeRequestStarted;

        public DateTime LocalUtcTime => DateTime.UtcNow;

        /// <summary>
        /// Example: if the server said 10:00:00 and 90.4 seconds of real time have passed since,
        /// elapsed time rounds to 90 and the result is 10:01:30.
        /// </summary>
        public DateTime GlobalUtcTime =>
            timeRequestCompleted
            ? cachedRequestTime.AddSeconds(Mathf.RoundToInt(Time.realtimeSinceStartup - cachedTimeSinceStartup))
            : LocalUtcTime;

        private void OnEnable() =>
            SceneManager.sceneLoaded += SceneLoadedHandler;

        private void OnDisable() =>
            SceneManager.sceneLoaded -= SceneLoadedHandler;

        private void Start() =>
            StartCoroutine(TimeRequestCoroutine());

        private void SceneLoadedHandler(Scene scene, LoadSceneMode loadSceneMode) =>
            StartCoroutine(TimeRequestCoroutine());

        private IEnumerator TimeRequestCoroutine()
        {
            // Skips when a request is still running, one has already succeeded, or the device
            // reports no network. This keeps overlapping scene loads from starting parallel
            // requests.
            if (timeRequestStarted || timeRequestCompleted || Application.internetReachability == NetworkReachability.NotReachable)
                yield break;

            timeRequestStarted = true;

            using (var webRequest = UnityWebRequest.Get(timeRequestUrl))
            {
                webRequest.timeout = TimeRequestTimeout;

                yield return webRequest.SendWebRequest();

                if (webRequest.isNetworkError || webRequest.isHttpError)
                {
                    Debug.Log(webRequest.error);
                }
                else
                {
                    try
                    {
                        var rawResponse = JsonConvert.DeserializeObject<WorldClockApiData>(webRequest.downloadHandler.text);

                        // AdjustToUniversal turns a time that carries an offset into UTC. The
                        // fixed en-US culture makes parsing independent of the device's regional
                        // settings.
                        DateTime.TryParse(
                            rawResponse.CurrentDateTime
                            , CultureInfo.CreateSpecificCulture("en-US")
                            , DateTimeStyles.AdjustToUniversal
                            , out cachedRequestTime);

                        // Taken right after the response, so GlobalUtcTime counts elapsed time
                        // from this moment.
                        cachedTimeSinceStartup = Time.realtimeSinceStartup;

                        timeRequestCompleted = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Reset on both failure and success so a later scene load can retry. After a success,
            // timeRequestCompleted blocks further requests.
            timeRequestStarted = false;
        }
    }

    public class WorldClockApiData
    {
        [JsonProperty("$id")]
        public string Id { get; private set; }

        [JsonProperty("currentDateTime")]
        public string CurrentDateTime { get; private set; }

        [JsonProperty("utcOffset")]
        public string UtcOffset { get; private set; }

        [JsonProperty("isDayLightSavingsTime")]
        public bool IsDayLightSavingsTime { get; private set; }

        [JsonProperty("dayOfTheWeek")]
        public string DayOfTheWeek { get; private set; }

        [JsonProperty("timeZoneName")]
        public string TimeZoneName { get; private set; }

        [JsonProperty("currentFileTime")]
        public long CurrentFileTime { get; private set; }

        [JsonProperty("ordinalDate")]
        public string OrdinalDate { get; private set; }

        [JsonProperty("serviceResponse")]
        public object ServiceResponse { get; private set; }
    }
}
