/*
 * Tracks the single open screen of the gameplay scene and a queue of popups. ShowScreen closes the
 * current screen before opening a new one from the factory, and both showing and hiding raise
 * events for listeners. Queued popups are handed to the popup manager one at a time: a new one
 * opens only when none is open, and each popup close pulls the next. After the first frame, the
 * map is reopened if the previous scene was a mini-game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
    public class GameplaySceneController : MonoBehaviour
    {
        /// <summary>
        /// The default empty handlers let both events be raised without null checks.
        /// </summary>
        public event Action<ScreenId> OnScreenShow = screenId => { };
        public event Action OnScreenHide = () => { };

        [Inject]
        private readonly LevelChanger _levelChanger;
        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly MiniGamesService _miniGamesService;
        [Inject]
        private readonly ScreensFactory _screensFactory;

        private Screen _currentScreen;
        private Queue<PopupQueueData> _popupsQueue = new Queue<PopupQueueData>();

        public bool IsAnyScreenOpened => _currentScreen != null;

        private void OnEnable()
        {
            _popupManager.OnPopupClose += PopupCloseHandler;
        }

        private void OnDisable()
        {
            _popupManager.OnPopupClose -= PopupCloseHandler;
        }

        /// <summary>
        /// Runs the mini-game check at the end of the first frame rather than during Start itself.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            CheckReturningFromMiniGame();
        }

        public void ShowScreen(ScreenId screenId, int pageId, params object[] args)
        {
            // A null from the factory leaves the current screen open and raises no event.
            var screen = _screensFactory.GetScreen(screenId);
            if (screen == null)
            {
                return;
            }
            
            HideScreen();
            
            _currentScreen = screen;
            _currentScreen.Show(pageId, args);
            
            OnScreenShow(screenId);
        }

        public void HideScreen()
        {
            if (_currentScreen == null)
            {
                return;
            }
            _currentScreen.Hide();
            _currentScreen = null;
            
            OnScreenHide();
        }

        /// <summary>
        /// Maps a requirement to a screen. Shop pages get an argument made of a type letter plus
        /// the level, so clothes level 3 becomes "C3"; other requirement types open nothing.
        /// </summary>
        public void ShowRequirementScreen(GameSettings.RequirementAction requirementAction)
        {
            switch (requirementAction.RequirementType)
            {
                case RequirementType.Relations:
                    ShowScreen(ScreenId.relations, 0);
                    break;
                case RequirementType.Clothes:
                    ShowScreen(ScreenId.shop, (int)ScreenShopPageId.Clothes, $"C{requirementAction.RequirementLevel}");
                    break;
                case RequirementType.Transport:
                    ShowScreen(ScreenId.shop, (int)ScreenShopPageId.Transport, $"T{requirementAction.RequirementLevel}");
                    break;
                case RequirementType.House:
                    ShowScreen(ScreenId.shop, (int)ScreenShopPageId.House, $"H{requirementAction.RequirementLevel}");
                    break;
                case RequirementType.Pet:
                    ShowScreen(ScreenId.shop, (int)ScreenShopPageId.Pet, $"P{requirementAction.RequirementLevel}");
                    break;
            }
        }

        private void CheckReturningFromMiniGame()
        {
            if (!_miniGamesService.IsLevelMiniGame(_levelChanger.PreviousScene))
            {
                return;
            }
            ShowScreen(ScreenId.map, (int)ScreenPageId.Map, _miniGamesService.GetLevelIdMiniGame(_levelChanger.PreviousScene));
        }

        public void AddPopupToQueue(PopupId popupId, params object[] args)
        {
            _popupsQueue.Enqueue(new PopupQueueData(popupId, args));
            ShowQueue();
        }

        /// <summary>
        /// Shows at most one popup per call; if a popup is already open, the item waits until
        /// PopupCloseHandler runs again.
        /// </summary>
        private void ShowQueue()
        {
            if (_popupsQueue.IsNullOrEmpty() || _popupManager.IsAnyPopupsOpened)
            {
                return;
            }

            var queueData = _popupsQueue.Dequeue();
            _popupManager.ShowPopup(queueData.PopupId, null, queueData.Args);
        }

        private void PopupCloseHandler(PopupId popupId)
        {
            ShowQueue();
        }

        /// <summary>
        /// Holds a popup id and its arguments until the popup can be shown.
        /// </summary>
        private class PopupQueueData
        {
            public PopupId PopupId { get; }
            public object[] Args { get; }

            public PopupQueueData(PopupId popupId, object[] args)
            {
                PopupId = popupId;
                Args = args;
            }
        }
    }
}
