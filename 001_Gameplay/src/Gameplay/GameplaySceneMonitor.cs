/*
 * Turns user-progress events into queued popups and screen changes through the gameplay scene
 * controller. Initialize subscribes to the user services and the static click-action event and
 * runs the start-of-session checks; Dispose undoes each subscription. The start checks run once
 * per process because their flag is static. Purchase, work-change and start popups wait until the
 * tutorial is complete. The casino popup is driven by a session counter that clicks count down and
 * salary caps.
 */
using System;
using System.Linq;
using GameSettings;
using UnityEngine;
using UserData;
using UserData.Saves;
using Zenject;
using Tutorial;

namespace Gameplay
{
    public class GameplaySceneMonitor : IInitializable, IDisposable
    {
        /// <summary>
        /// Static, so it survives scene reloads: only the first Initialize in a run shows start
        /// popups.
        /// </summary>
        private static bool FirstStart = true;

        [Inject]
        private readonly TutorialController _tutorialController;
        [Inject]
        private readonly Settings _settings;
        [Inject]
        private readonly UserActivitiesService _userActivitiesService;
        [Inject]
        private readonly UserPersonalityService _userPersonalityService;
        [Inject]
        private readonly UserWalletService _userWalletService;
        [Inject]
        private readonly UserWorkService _userWorkService;
        [Inject]
        private readonly UserSessionInfoService _userSessionInfoService;
        [Inject]
        private readonly RandomEvents.RandomEventsService _randomEventsService;
        [Inject]
        private readonly GameplaySceneController _gameplaySceneController;

        public void Initialize()
        {
            _userPersonalityService.OnAgeChanged += AgeChangedHandler;
            _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
            _userWorkService.OnChangeWork += ChangeWorkHandler;
            _userActivitiesService.OnLevelUp += ActivitiesLevelUpHandler;
            _userWorkService.OnSalary += SalaryHandler;
            AbstractClickActionPanel.OnClickAction += ClickActionHandler;
            
            CheckStartPopups();
        }

        public void Dispose()
        {
            _userPersonalityService.OnAgeChanged -= AgeChangedHandler;
            _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
            _userWorkService.OnChangeWork -= ChangeWorkHandler;
            _userActivitiesService.OnLevelUp -= ActivitiesLevelUpHandler;
            _userWorkService.OnSalary -= SalaryHandler;
            AbstractClickActionPanel.OnClickAction -= ClickActionHandler;
        }

        private void AgeChangedHandler()
        {
            _gameplaySceneController.AddPopupToQueue(PopupId.HappyBirthday);
        }

        /// <summary>
        /// Reacts only after the tutorial, and only when the owned level of that goods type has
        /// reached the bought item's level. It then closes any open screen and, for types other
        /// than pet and none, queues a congratulations popup carrying the item's settings.
        /// </summary>
        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            if (
                !_tutorialController.IsTutorialCompleted ||
                _userWalletService.GetLevelOfGoods(shopGoodsType) < _settings.ShopGoodsSettings.Goods.FirstOrDefault(a => a.Id == id).Level
                )
            {
                return;
            }

            _gameplaySceneController.HideScreen();
            if (shopGoodsType == ShopGoodsType.Pet || shopGoodsType == ShopGoodsType.None)
            {
                return;
            }

            _gameplaySceneController.AddPopupToQueue(PopupId.ShopCongratulations, _settings.ShopGoodsSettings.Goods.FirstOrDefault(a => a.Id == id));
        }

        private void ChangeWorkHandler()
        {
            if (!_tutorialController.IsTutorialCompleted)
            {
                return;
            }

            var userWorkSettings = _userWorkService.UserWorkSettings;
            // Only works with an unlock level of at least 14 show the newspaper, and each work id
            // shows it once because the flag is stored before queueing.
            if (userWorkSettings == null || userWorkSettings.UnlockLevel < 14 || _userWorkService.IsNewsPaperShowed(_userWorkService.UserWorkId))
            {
                return;
            }

            _userWorkService.SetNewsPaperShowed(_userWorkService.UserWorkId);
            _gameplaySceneController.AddPopupToQueue(PopupId.NewsPaper);
        }

        /// <summary>
        /// Queued order is shown order: the daily reward comes first, then partner creation. The
        /// start-game random event fires directly rather than through the queue, and its flag is
        /// cleared before triggering so it does not repeat.
        /// </summary>
        private void CheckStartPopups()
        {
            if (!FirstStart)
            {
                return;
            }
            FirstStart = false;

            if (!_tutorialController.IsTutorialCompleted)
            {
                return;
            }

            if (_userSessionInfoService.IsDailyRewardNeedToShow)
            {
                _gameplaySceneController.AddPopupToQueue(PopupId.DailyReward);
            }

            // At start, partner creation is offered only at relations level exactly 1, while the
            // level-up handler accepts any level of 1 or more.
            if (!_userPersonalityService.IsPartnerPersonCreated && _userActivitiesService.GetActivityLevel(UserActivityType.Relations) == 1)
            {
                // The callback is cast to Action<Person> so it passes through the params object
                // array as a single argument.
                _gameplaySceneController.AddPopupToQueue(PopupId.CreatePartner, new Person(string.Empty, Sex.Unknown, null), (Action<Person>)CompletePartnerCreation);
            }

            if (_userSessionInfoService.IsStartGameRandomEventNeedToShow)
            {
                _userSessionInfoService.IsStartGameRandomEventNeedToShow = false;
                _randomEventsService.RandomEventTrigger(RandomEvents.RandomEventType.StartGame);
            }
        }

        /// <summary>
        /// Relations level-ups open partner creation until a partner exists, and the relations
        /// level popup after that. Politics, show business and startup share a generic popup that
        /// receives the activity type, and other types queue nothing.
        /// </summary>
        private void ActivitiesLevelUpHandler(UserActivityType activityType)
        {
            if (activityType == UserActivityType.Relations)
            {
                if (!_userPersonalityService.IsPartnerPersonCreated && _userActivitiesService.GetActivityLevel(UserActivityType.Relations) >= 1)
                {
                    _gameplaySceneController.HideScreen();
                    _gameplaySceneController.AddPopupToQueue(PopupId.CreatePartner, new Person(string.Empty, Sex.Unknown, null), (Action<Person>)CompletePartnerCreation);
                }
                else
                {
                    _gameplaySceneController.AddPopupToQueue(PopupId.ActivityNewLevelRelations);
                }
            }
            else if (activityType == UserActivityType.Politics || activityType == UserActivityType.ShowBusiness || activityType == UserActivityType.StartUp)
            {
                _gameplaySceneController.AddPopupToQueue(PopupId.ActivityNewLevel, activityType);
            }
        }

        private void CompletePartnerCreation(Person person)
        {
            _userPersonalityService.SetUserPartnerPersonality(person);
        }

        private void SalaryHandler()
        {
            if (_userWorkService.CurrentSalary <= 0)
            {
                return;
            }

            _gameplaySceneController.AddPopupToQueue(PopupId.ReceiptSalary);
            
            /* Вдруг игрок скхитрил и минимизировал на несколько дней раньше,
             * то в игру зайдет уже с накопленной моралью и показ попапа на 5й раз
             * будет неожиданным. Урезаем счетчик до 4 */
            if (_userSessionInfoService.VisitCasinoPopupCounter > 4)
            {
                _userSessionInfoService.VisitCasinoPopupCounter = 4;
            }
        }
        
        /// <summary>
        /// Each click action counts a positive counter down and queues the casino popup when it
        /// reaches 0, so with the counter capped at 4 the fourth click shows it. Zero or negative
        /// counters are left alone.
        /// </summary>
        private void ClickActionHandler()
        {
            if (_userSessionInfoService.VisitCasinoPopupCounter <= 0)
            {
                return;
            }

            _userSessionInfoService.VisitCasinoPopupCounter--;

            if (_userSessionInfoService.VisitCasinoPopupCounter == 0)
            {
                _gameplaySceneController.AddPopupToQueue(PopupId.VisitCasino);
            }
        }
    }
}
