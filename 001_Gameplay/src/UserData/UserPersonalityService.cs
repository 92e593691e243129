/*
 * Tracks the player's age and the saved user and partner persons. CheckAge turns every 300 spent
 * energy into one year past 18 and passes it to the private Age setter, which only moves age
 * forward, records the gain as an achievement, logs an analytics event, saves and raises
 * OnAgeChanged. The person setters save, then raise their own events.
 */
using Facebook;
using GameSettings;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace UserData
{
    public class UserPersonalityService
    {
        private const float YearValue = 300f;
        private const int StartAge = 18;

        [Inject]
        private readonly User _user;

        [Inject]
        private readonly AchivementsService _achivementsService;

        [Inject]
        private readonly FacebookAnalytics _facebookAnalytics;

        /// <summary>
        /// Events start with empty handlers, so they can be raised without a null check.
        /// </summary>
        public event Action OnAgeChanged = () => { };
        public event Action OnUserPersonChanged = () => { };
        public event Action OnUserPartnerPersonChanged = () => { };

        public bool IsUserPersonCreated => _user.Personality.UserPerson != null;
        public bool IsPartnerPersonCreated => _user.Personality.UserPartnerPerson != null;

        public UserData.Saves.Person UserPerson => _user.Personality.UserPerson;
        public UserData.Saves.Person UserPartnerPerson => _user.Personality.UserPartnerPerson;

        public int Age
        {
            get
            {
                // Falls back to 18 while no personality data exists.
                return _user.Personality == null ? StartAge : _user.Personality.Age;
            }
            private set
            {
                if (_user.Personality == null)
                {
                    return;
                }

                var newAge = Mathf.Clamp(value, StartAge, int.MaxValue);

                // Equal or lower ages are ignored, so age never decreases and repeated calls do
                // nothing.
                if (newAge <= _user.Personality.Age)
                {
                    return;
                }

                // The achievement grows by the years gained, e.g. going from 20 to 23 adds 3.
                var inc = newAge - _user.Personality.Age;
                _achivementsService.IncAchivement(AchivementId.ReachedAge, inc);

                _facebookAnalytics.LogEvent("Age", null, new Dictionary<string, object>
                {
                    {"Content ID", newAge },
                });

                _user.Personality.Age = newAge;
                _user.Save();

                OnAgeChanged();
            }
        }

        /// <summary>
        /// Fraction of the current year, e.g. 750 spent gives 150 / 300 = 0.5.
        /// </summary>
        public float ProgressToNewAge => Mathf.Clamp01((_user.Wallet.SpentEnergy % YearValue) / YearValue);

        public void CheckAge()
        {
            // E.g. 750 spent energy gives 18 + 2 = 20.
            var newAge = StartAge + Mathf.FloorToInt(_user.Wallet.SpentEnergy / YearValue);

            if (newAge <= Age)
            {
                return;
            }

            Age = newAge;
        }

        public void SetUserPersonality(UserData.Saves.Person person)
        {
            _user.Personality.UserPerson = person;
            _user.Save();
            OnUserPersonChanged();
        }

        public void SetUserPartnerPersonality(UserData.Saves.Person person)
        {
            _user.Personality.UserPartnerPerson = person;
            _user.Save();
            OnUserPartnerPersonChanged();
        }
    }
}
