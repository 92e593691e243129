/*
 * Decides whether a random event popup follows a game start or a user action, picks the event from
 * settings, queues its popup and announces its effect. Start-game events come from
 * StartGameRandomEventFactory, while action events are drawn here by chance and by type. Cooldowns
 * live in the user's saved data, where RandomEventCondition reads them and the factory writes them
 * through SetRandomEventToCooldown.
 */
using System;
using System.Linq;
using Popups;
using UnityEngine;
using GameSettings;
using UserData.Saves;
using Zenject;
using Tutorial;
using UserData;

namespace Gameplay.RandomEvents
{
    public class RandomEventsService
    {
        private const string DebugTag = "Random_Events";

        [Inject]
        private readonly DiContainer _diContainer;
        [Inject]
        private readonly IDebugService _debugService;
        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly Settings _settings;
        [Inject]
        private readonly UserData.User _user;
        [Inject]
        private readonly UserActivitiesService _userActivitiesService;
        [Inject]
        private readonly UserSessionInfoService _userSessionInfoService;
        [Inject]
        private readonly StartGameRandomEventFactory _startGameRandomEventFactory;
        [Inject]
        private readonly GameplaySceneController _gameplaySceneController;
        [Inject]
        private readonly TutorialController _tutorialController;

        /// <summary>
        /// Starts with an empty handler, so it can be raised with no subscribers.
        /// </summary>
        public event Action<bool> OnRandomEventEffect = state => { };

        /// <summary>
        /// GlobalId of the last event shown by CommonActionRandomEvent; it is left out of the next
        /// draw, so with one candidate the same event never comes twice in a row.
        /// </summary>
        private string _lastInfiniteEventId = string.Empty;

        private readonly Color DebugMessageColor = new Color(.76f, .78f, 1);

        public bool IsRandomEventExists(RandomEventType randomEventType, string id)
        {
            return _settings.RandomEventsSettings.RandomEvents.Any(a => a.Type == randomEventType && a.Id == id);
        }

        /// <summary>
        /// Handles only StartGame: it gives up before the tutorial is completed or on the first
        /// start, then lets the factory pick an event, which also sets its cooldown.
        /// </summary>
        public void RandomEventTrigger(RandomEventType randomEventType)
        {
            if (!_tutorialController.IsTutorialCompleted)
            {
                return;
            }
            
            if (_userSessionInfoService.IsFirstStart)
                return;

            if (randomEventType != RandomEventType.StartGame)
                return;

            if (_userSessionInfoService.IsFirstStart)
                return;

            var randomEvent = _startGameRandomEventFactory.GetRandomEvent();

            if (randomEvent == null)
                return;

            // Built through the container so the data gets its injected localization controller;
            // the array supplies the constructor arguments.
            ShowRandomEventPopup(_diContainer.Instantiate<StartGameRandomEventData>(new object[] { RandomEventType.StartGame, randomEvent }));
        }

        /// <summary>
        /// Routes by type: Happiness, FastWork and Energy take the 25% common path, Relations takes
        /// the activity path 60% of the time, Politics, ShowBusiness and StartUp always take it,
        /// and other types do nothing.
        /// </summary>
        public void RandomEventTrigger(RandomEventType randomEventType, AbstractAction action)
        {
            if (!_tutorialController.IsTutorialCompleted)
            {
                return;
            }
            
            if (action == null || !IsRandomEventExists(randomEventType, action.Id))
                return;

            if (randomEventType == RandomEventType.Happiness || randomEventType == RandomEventType.FastWork || randomEventType == RandomEventType.Energy)
            {
                CommonActionRandomEvent(randomEventType, action);
                return;
            }

            if (randomEventType == RandomEventType.Relations)
            {
                // The int Range excludes its upper bound, so 0..9 is drawn and 0 to 5 pass, which
                // is 6 in 10.
                if (UnityEngine.Random.Range(0, 10) < 6)
                {
                    ActivityActionRandomEvent(randomEventType, action);
                }
            }

            if (randomEventType == RandomEventType.Politics || randomEventType == RandomEventType.ShowBusiness || randomEventType == RandomEventType.StartUp)
            {
                ActivityActionRandomEvent(randomEventType, action);
            }
        }

        private void CommonActionRandomEvent(RandomEventType randomEventType, AbstractAction action)
        {
            // Draws 0..74 return, so only 25 of 100 draws (75..99) go on.
            if (UnityEngine.Random.Range(0, 100) < 75)
                return;

            var randomEvent = _settings.RandomEventsSettings.RandomEvents
                .Where(a => a.Type == randomEventType && a.Id == action.Id && a.GlobalId != _lastInfiniteEventId)
                .ToList()
                .GetRandomItem();

            if (randomEvent == null)
                return;

            _lastInfiniteEventId = randomEvent.GlobalId;

            ShowRandomEventPopup(_diContainer.Instantiate<ActionRandomEventData>(new object[]
            {
                randomEventType,
                randomEvent
            }));
        }

        /// <summary>
        /// The event type's name must parse as a UserActivityType member, and the activities
        /// service must report the event is due for this action id before a matching event is
        /// drawn.
        /// </summary>
        private void ActivityActionRandomEvent(RandomEventType randomEventType, AbstractAction action)
        {
            UserActivityType userActivityType;

            if (!Enum.TryParse(randomEventType.ToString(), out userActivityType) ||
                !_userActivitiesService.RandomEventNeedToShow(userActivityType, action.Id))
                return;

            RandomEvent randomEvent = _settings.RandomEventsSettings.RandomEvents
                .Where(a => a.Type == randomEventType && a.Id == action.Id)
                .ToList()
                .GetRandomItem();

            if (randomEvent == null)
                return;

            ShowRandomEventPopup(_diContainer.Instantiate<ActionRandomEventData>(new object[]
            {
                randomEventType,
                randomEvent
            }));
        }

        /// <summary>
        /// Logs and queues the popup, then raises OnRandomEventEffect with true for Completing and
        /// false for Reseting. For None it raises only when a happiness change exists, passing true
        /// if its MaxValue is above zero, so a MaxValue of 0 gives false; other action types raise
        /// nothing.
        /// </summary>
        private void ShowRandomEventPopup(AbstractRandomEventData randomEventData)
        {
            if (randomEventData == null)
                return;

            DebugMessage($"Random event with tag = {randomEventData.RandomEventType.ToString()}, UId = {randomEventData.RandomEvent.GlobalId}");
            _gameplaySceneController.AddPopupToQueue(PopupId.SimpleRandomEvent, randomEventData);

            switch (randomEventData.RandomEvent.ActionType)
            {
                case RandomEventActionType.Completing:
                    OnRandomEventEffect(true);
                    break;
                case RandomEventActionType.Reseting:
                    OnRandomEventEffect(false);
                    break;
                case RandomEventActionType.None:
                    var changeHappiness = randomEventData.RandomEvent.CurrencyChangeValues
                        .FirstOrDefault(a => a.CurrencyType == CurrencyType.happiness);

                    if(changeHappiness != null)
                        OnRandomEventEffect(changeHappiness.MaxValue > 0);
                    break;
            }
        }

        /// <summary>
        /// Any stored entry for the pair counts as a cooldown, whatever its Counter holds.
        /// </summary>
        public bool IsRandomEventOnCooldown(RandomEventType randomEventType, string id)
        {
            return _user.RandomEvents.RandomEventsCooldowns.Any(a => a.RandomEventType == randomEventType && a.Id == id);
        }

        /// <summary>
        /// Adds an entry, or resets the Counter of the existing one, so one entry per type and id
        /// is kept; the user is then saved at once.
        /// </summary>
        public void SetRandomEventToCooldown(RandomEventType randomEventType, string id, int cooldown)
        {
            var randomEventCooldown = _user.RandomEvents.RandomEventsCooldowns
                .FirstOrDefault(a => a.RandomEventType == randomEventType && a.Id == id);

            if (randomEventCooldown == null)
            {
                _user.RandomEvents.RandomEventsCooldowns.Add(new RandomEventCooldown(randomEventType, id, cooldown));
            }
            else
            {
                randomEventCooldown.Counter = cooldown;
            }

            _user.Save();
        }

        public void DebugMessage(string message)
        {
            _debugService.Log(DebugTag, message, DebugMessageColor);
        }
    }
}
