/*
 * Sends base usage and monetisation events to the analytics service under the single category
 * "BASE", each as an event name followed by parameter strings. Time and count values become bucket
 * labels by searching a period list with AnalyticsPeriodData's float ==, which tests a half-open
 * range. Initialize subscribes to session, purchase and ad events, and Dispose removes the same
 * handlers; popups and buttons call the public Report methods directly. Flag and counter fields
 * make the first-time events fire once and carry popup and rate counts from one report to the
 * next.
 */
using System;
using System.Collections.Generic;
using InAppPurchasing;
using UnityEngine;
using Zenject;

namespace Analytics
{
    public class AnalyticsBaseEventsSender : IDisposable, IInitializable
    {
        /// <summary>
        /// Minute buckets [0,1), [1,3) and so on up to 60 and above, labelled "min-max" unless
        /// named; anything below zero lands in the first, named bucket. E.g. 7.5 matches [5,10) and
        /// is reported as "5-10".
        /// </summary>
        public static readonly List<AnalyticsPeriodData> MinutePeriods = new List<AnalyticsPeriodData>
        {
            new AnalyticsPeriodData(float.MinValue, 0f, "WRONG TIME COUNT, POSIBLE SESSION INTERRUPT"),
            new AnalyticsPeriodData(0, 1),
            new AnalyticsPeriodData(1, 3),
            new AnalyticsPeriodData(3, 5),
            new AnalyticsPeriodData(5, 10),
            new AnalyticsPeriodData(10, 30),
            new AnalyticsPeriodData(30, 60),
            new AnalyticsPeriodData(60, float.MaxValue, "60+"),
        };

        /// <summary>
        /// Finer buckets, ten minutes wide from 10 to 80, used only for the time to first purchase;
        /// 80 and above share one named bucket.
        /// </summary>
        public static readonly List<AnalyticsPeriodData> FirstPurchaseMinutePeriods = new List<AnalyticsPeriodData>
        {
            new AnalyticsPeriodData(float.MinValue, 0f, "WRONG TIME COUNT, POSIBLE SESSION INTERRUPT"),
            new AnalyticsPeriodData(0, 1),
            new AnalyticsPeriodData(1, 3),
            new AnalyticsPeriodData(3, 5),
            new AnalyticsPeriodData(5, 10),
            new AnalyticsPeriodData(10, 20),
            new AnalyticsPeriodData(20, 30),
            new AnalyticsPeriodData(30, 40),
            new AnalyticsPeriodData(40, 50),
            new AnalyticsPeriodData(50, 60),
            new AnalyticsPeriodData(60, 70),
            new AnalyticsPeriodData(70, 80),
            new AnalyticsPeriodData(80, float.MaxValue, "80+"),
        };

        /// <summary>
        /// Buckets for popup show counts, all named; the float bounds place whole counts, e.g. 2
        /// falls in [1.1,2.1) as "2" and 4 in [2.1,5.1) as "3-5".
        /// </summary>
        public static readonly List<AnalyticsPeriodData> PopupCountPeriods = new List<AnalyticsPeriodData>
        {
            new AnalyticsPeriodData(float.MinValue, 0f, "WRONG TIME COUNT, POSIBLE SESSION INTERRUPT"),
            new AnalyticsPeriodData(0, 1, "0"),
            new AnalyticsPeriodData(1, 1.1f, "1"),
            new AnalyticsPeriodData(1.1f, 2.1f, "2"),
            new AnalyticsPeriodData(2.1f, 5.1f, "3-5"),
            new AnalyticsPeriodData(5.1f, 10.1f, "6-10"),
            new AnalyticsPeriodData(10.1f, 30.1f, "11-30"),
            new AnalyticsPeriodData(30, float.MaxValue, "30+"),
        };

        [Inject] protected readonly LevelChanger _levelChanger;
        /// <summary>
        /// Optional dependencies may be null, so every use of _inAppDictionary, _inAppController
        /// and _advertismentController sits behind a null check.
        /// </summary>
        [InjectOptional] protected readonly InAppDictionary _inAppDictionary;
        [InjectOptional] protected readonly InAppController _inAppController;
        [Inject] protected readonly IAnalyticsService _analyticsService;
        [Inject] protected readonly AppTimeCounterService _timeCounterService;
        [InjectOptional] protected readonly AdvertismentController _advertismentController;

        /// <summary>
        /// Created with true and cleared on the first Initialize, so first_launch is logged only
        /// while this flag still holds true.
        /// </summary>
        protected readonly SerializedPrefsBool _firstLauch = new SerializedPrefsBool("Common.FirstLauchEvent", true);

        /// <summary>
        /// This flag and the next gate one-time reports: once set, ReportFirstInAppTime and
        /// ReportFirstFullScreenAd return early.
        /// </summary>
        protected readonly SerializedPrefsBool _inAppFirstInApp = new SerializedPrefsBool("Common.InApp.FirstInApp", false);

        protected readonly SerializedPrefsBool _fullScreenAdFirstShowed =
            new SerializedPrefsBool("Common.FullScreenAd.FirstShowed", false);

        protected readonly SerializedPrefsBool _fullVersionPopupFirstShowed =
            new SerializedPrefsBool("Common.FullVersionPopup.FirstShowed", false);

        /// <summary>
        /// Incremented on every full-version popup show; its value at the first purchase is
        /// bucketed with PopupCountPeriods.
        /// </summary>
        protected readonly SerializedPrefsInt _fullVersionPopupShowedCounter =
            new SerializedPrefsInt("Common.FullVersionPopup.ShowedCounter", 0);

        /// <summary>
        /// Counts rate popup shows and is sent with every rate-show event.
        /// </summary>
        protected readonly SerializedPrefsInt _rateShowedCounter =
            new SerializedPrefsInt("Common.Rate.ShowedCounter", 0);

        protected readonly SerializedPrefsBool _uselessPlayer = new SerializedPrefsBool("Common.UselessPlayer", false);

        /// <summary>
        /// Stays Auto unless a full-version button was clicked; ReportFullVersionPopupClosed reads
        /// it and resets it to Auto after a button-driven close.
        /// </summary>
        protected PopupFullVersionCallMethod _fullVersionCallMethod = PopupFullVersionCallMethod.Auto;

        /// <summary>
        /// Subscribes the handlers, then logs first launch once and the total play time. Total time
        /// is reported only when TotalSessionTimer exceeds 1, and the minute value is what gets
        /// bucketed.
        /// </summary>
        public virtual void Initialize()
        {
            _timeCounterService.OnSessionInterrupt += ReportSessionTimer;

            if (_inAppController != null)
            {
                _inAppController.OnPurchaseSuccesses += ReportFirstInAppTime;
            }

            if (_advertismentController != null)
            {
                _advertismentController.OnClicked += OnBannerClick;
                _advertismentController.OnShowed += ReportFirstFullScreenAd;
            }

            if (_firstLauch.Value)
            {
                _firstLauch.Value = false;
                ReportFirstLauch();
            }

            if (_timeCounterService.TotalSessionTimer > 1)
            {
                ReportTotalTimer(_timeCounterService.TotalSessionTimerMin);
            }
        }

        /// <summary>
        /// Removes exactly the handlers Initialize added, under the same null checks.
        /// </summary>
        public virtual void Dispose()
        {
            _timeCounterService.OnSessionInterrupt -= ReportSessionTimer;

            if (_inAppController != null)
            {
                _inAppController.OnPurchaseSuccesses -= ReportFirstInAppTime;
            }

            if (_advertismentController != null)
            {
                _advertismentController.OnClicked -= OnBannerClick;
                _advertismentController.OnShowed -= ReportFirstFullScreenAd;
            }
        }

        protected void ReportFirstLauch()
        {
            var list = new List<string>
            {
                "first_launch"
            };

            _analyticsService.LogEvent("BASE", list);
        }

        /// <summary>
        /// Maps the total time to its MinutePeriods label. Find calls the overloaded ==, so the
        /// predicate is a range test, not equality. Because upper bounds are exclusive, exactly 10
        /// goes to [10,30).
        /// </summary>
        protected void ReportTotalTimer(float totalTime)
        {
            var list = new List<string>
            {
                "Live_time_(min)",
                MinutePeriods.Find(period => period == totalTime).ToString()
            };

            _analyticsService.LogEvent("BASE", list);
        }

        /// <summary>
        /// Handles the session-interrupt event, bucketing the session length the same way.
        /// </summary>
        protected void ReportSessionTimer(float sessionTime)
        {
            var list = new List<string>
            {
                "Session_length_(min)",
                MinutePeriods.Find(period => period == sessionTime).ToString()
            };

            _analyticsService.LogEvent("BASE", list);
        }

        /// <summary>
        /// Runs on every successful purchase but logs only the first, and only when an
        /// InAppDictionary is bound. It sends two events: the time to buy, bucketed by
        /// FirstPurchaseMinutePeriods, with the product's InAppId; and how many full-version popups had been
        /// shown, bucketed by PopupCountPeriods.
        /// </summary>
        protected virtual void ReportFirstInAppTime(InAppProduct product)
        {
            if (_inAppDictionary == null)
            {
                return;
            }

            if (_inAppFirstInApp.Value)
            {
                return;
            }

            _inAppFirstInApp.Value = true;

            var list1 = new List<string>
            {
                "Time_to_buy_FV_(min)",
                FirstPurchaseMinutePeriods.Find(period => period == _timeCounterService.TotalSessionTimerMin).ToString(),
                _inAppDictionary.GetObject(product).InAppId
            };
            _analyticsService.LogEvent("BASE", list1);

            // The int count converts implicitly to float for the range test against the bucket
            // bounds.
            int popupShowedCount = _fullVersionPopupShowedCounter.Value;
            var list2 = new List<string>
            {
                "Number_FV_popup_to_buy_(N)",
                PopupCountPeriods.Find(period => period == popupShowedCount).ToString()
            };
            _analyticsService.LogEvent("BASE", list2);
        }

        /// <summary>
        /// Counts only full-screen ads: Banner_top and Undefined are ignored and leave the flag
        /// unset.
        /// </summary>
        protected void ReportFirstFullScreenAd(Advertisment.AdType adType)
        {
            if (_fullScreenAdFirstShowed.Value || adType == Advertisment.AdType.Banner_top ||
                adType == Advertisment.AdType.Undefined)
            {
                return;
            }

            _fullScreenAdFirstShowed.Value = true;

            var list = new List<string>
            {
                "Time_to_1st_fullscreen_ads_(min)",
                MinutePeriods.Find(period => period == _timeCounterService.TotalSessionTimerMin).ToString()
            };

            _analyticsService.LogEvent("BASE", list);
        }

        /// <summary>
        /// Only Undefined and Banner_top clicks count as banner taps; the current level is sent as
        /// the parameter.
        /// </summary>
        protected void OnBannerClick(Advertisment.AdType adType)
        {
            if ((adType == Advertisment.AdType.Undefined || adType == Advertisment.AdType.Banner_top))
            {
                var list = new List<string>
                {
                    "Count_tap_to_banner",
                    _levelChanger.CurrentLevel.ToString()
                };

                _analyticsService.LogEvent("BASE", list);
            }
        }

        /// <summary>
        /// Must run before the popup closes, so that close is logged as a button tap rather than an
        /// auto show.
        /// </summary>
        public void ClickOnPopupFullVersionButton()
        {
            _fullVersionCallMethod = PopupFullVersionCallMethod.ByButton;
        }

        /// <summary>
        /// Counts every show but logs only the first, with its time bucket and the current level.
        /// </summary>
        public void ReportFullVersionPopupShowed()
        {
            _fullVersionPopupShowedCounter.Value += 1;

            if (!_fullVersionPopupFirstShowed.Value)
            {
                _fullVersionPopupFirstShowed.Value = true;

                var list = new List<string>
                {
                    "Show_1st_FV_popup_(min)",
                    MinutePeriods.Find(period => period == _timeCounterService.TotalSessionTimerMin).ToString(),
                    _levelChanger.CurrentLevel.ToString()
                };

                _analyticsService.LogEvent("BASE", list);
            }
        }

        /// <summary>
        /// Logs Count_tap_to_FV_button if a button opened the popup, else Auto_show_FV_popup, each
        /// with level and result; only the button branch resets the call method.
        /// </summary>
        public void ReportFullVersionPopupClosed(PopupFullVersionResult result)
        {
            if (_fullVersionCallMethod == PopupFullVersionCallMethod.ByButton)
            {
                var list = new List<string>
                {
                    "Count_tap_to_FV_button",
                    _levelChanger.CurrentLevel.ToString(),
                    result.ToString()
                };

                _analyticsService.LogEvent("BASE", list);
                _fullVersionCallMethod = PopupFullVersionCallMethod.Auto;
            }
            else
            {
                var list = new List<string>
                {
                    "Auto_show_FV_popup",
                    _levelChanger.CurrentLevel.ToString(),
                    result.ToString()
                };

                _analyticsService.LogEvent("BASE", list);
            }
        }

        /// <summary>
        /// The counter is incremented before it is sent, so the first show reports 1.
        /// </summary>
        public void ReportRatePopupShowed()
        {
            _rateShowedCounter.Value += 1;

            var list = new List<string>
            {
                "Time_to_show_vote_(min)",
                MinutePeriods.Find(period => period == _timeCounterService.TotalSessionTimerMin).ToString(),
                _rateShowedCounter.Value.ToString()
            };

            _analyticsService.LogEvent("BASE", list);
        }

        public void ReportRatePopupRated(int rate)
        {
            var list = new List<string>
            {
                "Time_to_tap_vote_(min)",
                MinutePeriods.Find(period => period == _timeCounterService.TotalSessionTimerMin).ToString(),
                rate.ToString()
            };

            _analyticsService.LogEvent("BASE", list);
        }

        /// <summary>
        /// Sends the push choice as "yes" or "no" next to the time bucket.
        /// </summary>
        public void ReportRatePush(bool state)
        {
            var list = new List<string>
            {
                "Time_to_show_Push_(min)",
                MinutePeriods.Find(period => period == _timeCounterService.TotalSessionTimerMin).ToString(),
                state ? "yes" : "no"
            };
            _analyticsService.LogEvent("BASE", list);
        }

        /// <summary>
        /// Logged at most once, while the flag stays set.
        /// </summary>
        public void ReportUselessPlayer()
        {
            if (_uselessPlayer.Value)
            {
                return;
            }

            _uselessPlayer.Value = true;

            var list = new List<string>
            {
                "Useless player"
            };
            _analyticsService.LogEvent("BASE", list);
        }
    }

    /// <summary>
    /// One bucket: a half-open range [min, max) with an optional label.
    /// </summary>
    public class AnalyticsPeriodData
    {
        private readonly string _periodName;
        private readonly float _min;
        private readonly float _max;

        public AnalyticsPeriodData(float min, float max, string periodName = "")
        {
            _min = min;
            _max = max;
            _periodName = periodName;
        }

        /// <summary>
        /// Compares a bucket with a float: true when min &lt;= value &lt; max, false for a null
        /// bucket.
        /// </summary>
        public static bool operator ==(AnalyticsPeriodData obj1, float obj2)
        {
            if (ReferenceEquals(obj1, null))
            {
                return false;
            }

            return obj2 >= obj1._min && obj2 < obj1._max;
        }

        public static bool operator !=(AnalyticsPeriodData obj1, float obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// Uses the label when it is set; otherwise prints the bounds with invariant culture, so
        /// (1,3) gives "1-3" whatever the device locale.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(_periodName)
                ? $"{_min.ToString(System.Globalization.CultureInfo.InvariantCulture)}-{_max.ToString(System.Globalization.CultureInfo.InvariantCulture)}"
                : _periodName;
        }
    }
}
