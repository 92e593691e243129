/*
 * Schedules local reminder notifications while the app is in the background and cancels them when
 * it returns. Awake runs Init once: it creates an AndroidPushService and cancels any notifications
 * still pending. After that, OnApplicationPause schedules pushes when the app pauses and cancels
 * them when it resumes. CreateLocalPush and CancelAllLocalNotifications pass through to that
 * service only while IsAvailable is true and the service exists. PushRequestConfirm turns
 * availability on, runs Init if needed, schedules pushes at once and raises OnPushRequestConfirm.
 */
#region

using System;
using System.Collections.Generic;
using Localization;
using UnityEngine;
using Zenject;

#endregion

namespace PushNotifications
{
    public class PushController
        : MonoBehaviour,
            IPushService
    {
        #region Inject

        [Inject]
        protected readonly ILocalizationController _localizationController;

        #endregion

        #region Events

        public event Action OnPushRequestConfirm;

        #endregion

        #region Private Fields

        /// <summary>
        /// Set only in Init. While it is null, the IPushService methods of this class do nothing.
        /// </summary>
        private IPushService _behavior;
        private bool         _isInitiated;

        #endregion

        #region Properties

        public bool IsInitiated => _isInitiated;

        /// <summary>
        /// Starts as true, so Awake's Init normally succeeds and PushRequestConfirm returns at its
        /// first check.
        /// </summary>
        public bool IsAvailable { get; private set; } = true;

        #endregion

        #region Unity Lifecycle

        protected virtual void Awake()
        {
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// When not yet available, this sets IsAvailable, runs Init (Init's guard stops a second
        /// setup) and schedules pushes straight away, without waiting for a pause.
        /// </summary>
        public void PushRequestConfirm()
        {
            if (IsAvailable)
            {
                return;
            }

            IsAvailable = true;
            Init();
            CreatePushes();

            OnPushRequestConfirm?.Invoke();
        }

        protected void Init()
        {
            if (!IsAvailable || _isInitiated)
            {
                return;
            }

            _isInitiated = true;

            // The Android service is created whatever the platform.
            _behavior = new AndroidPushService();
    
            // Clears notifications scheduled by an earlier session, since they are no longer
            // needed once the app is running.
            CancelAllLocalNotifications();
        }

        #endregion

        #region IPushService

        public void CreateLocalPush(string title, string body, DateTime fireTime)
        {
            if (_behavior == null || !IsAvailable)
            {
                return;
            }

            _behavior.CreateLocalPush(title, body, fireTime);
        }

        public void CancelAllLocalNotifications()
        {
            if (_behavior == null || !IsAvailable)
            {
                return;
            }

            _behavior.CancelAllLocalNotifications();
        }

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Pushes exist only while the app is paused. Each resume cancels all of them, and the next
        /// pause schedules a fresh set from the new current time.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            if (!_isInitiated)
            {
                return;
            }

            if (isPaused)
            {
                CreatePushes();
            }
            else
            {
                CancelAllLocalNotifications();
            }
        }

        #endregion

        #region Create Pushes

        /// <summary>
        /// Debug builds schedule the same messages within seconds so they can be checked quickly.
        /// Release builds use day offsets.
        /// </summary>
        protected virtual void CreatePushes()
        {
            if (Debug.isDebugBuild)
            {
                CreateTestPushes();
            }
            else
            {
                CreateWorkPushes();
            }
        }

        /// <summary>
        /// Picks one of the given localization keys with GetRandomItem and returns its localized
        /// text.
        /// </summary>
        protected string GetPushBody(List<string> keys)
        {
            return _localizationController.GetText(keys.GetRandomItem());
        }

        /// <summary>
        /// Fires at 10, 30, 60, 90, 120 and 150 seconds. The first push has the fixed body "test".
        /// The others use the same keys as the release schedule.
        /// </summary>
        protected virtual void CreateTestPushes()
        {
            Debug.Log("test push created");

            var title = _localizationController.GetText("Common.AppName");
            var text = "test";
            CreateLocalPush(title, text, DateTime.Now.AddSeconds(10));
            
            text = GetPushBody(new List<string>
            {
                "Service.Push.Day01_var1",
                "Service.Push.Day01_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddSeconds(30));
            
            text = GetPushBody(new List<string>
            {
                "Service.Push.Day03_var1",
                "Service.Push.Day03_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddSeconds(60));
            
            text = GetPushBody(new List<string>
            {
                "Service.Push.Day07_var1",
                "Service.Push.Day07_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddSeconds(90));
            
            text = GetPushBody(new List<string>
            {
                "Service.Push.Day14_var1",
                "Service.Push.Day14_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddSeconds(120));
            
            text = GetPushBody(new List<string>
            {
                "Service.Push.Day21_var1",
                "Service.Push.Day21_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddSeconds(150));
        }

        /// <summary>
        /// Schedules five reminders at 1, 3, 7, 14 and 21 days from now. Each uses the localized
        /// app name as title and one of two body variants.
        /// </summary>
        protected virtual void CreateWorkPushes()
        {
            var title = _localizationController.GetText("Common.AppName");

            string text;
            
            text = GetPushBody(new List<string>()
            {
                "Service.Push.Day01_var1",
                "Service.Push.Day01_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddDays(1));
            
            text = GetPushBody(new List<string>()
            {
                "Service.Push.Day03_var1",
                "Service.Push.Day03_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddDays(3));
            
            text = GetPushBody(new List<string>()
            {
                "Service.Push.Day07_var1",
                "Service.Push.Day07_var2"
            });


            CreateLocalPush(title, text, DateTime.Now.AddDays(7));
            
            text = GetPushBody(new List<string>()
            {
                "Service.Push.Day14_var1",
                "Service.Push.Day14_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddDays(14));
            
            text = GetPushBody(new List<string>()
            {
                "Service.Push.Day21_var1",
                "Service.Push.Day21_var2"
            });

            CreateLocalPush(title, text, DateTime.Now.AddDays(21));
        }

        #endregion
    }
}
