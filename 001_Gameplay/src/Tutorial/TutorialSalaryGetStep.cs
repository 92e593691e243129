/*
 * Click-button step that finishes in two stages. A click on its item swaps the click handler for a
 * popup-close handler, and the step ends when the ReceiptSalary popup closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialSalaryGetStep: TutorialClickButtonStep
    {
        #region InjectFields

        [Inject] private readonly PopupManager _popupManager;

        #endregion
        
        public TutorialSalaryGetStep
        (
            int stepId,
            List<GameObject> visibleObjects,
            Action onStartAction,
            Action onEndAction,
            tk2dUIItem clickItem,
            PositionGetter positionGetter,
            Vector3 offset,
            bool withHand
        ) : base(stepId, visibleObjects, onStartAction, onEndAction, clickItem, positionGetter, offset, withHand)
        {
        }
        
        protected override void OnStartStep()
        {
            _clickItem.OnClick += ClickHandler;
        }

        protected override void OnEndStep()
        {
        }

        private void ClickHandler()
        {
            // The click handler removes itself, so repeated clicks cannot attach the popup handler
            // twice.
            _clickItem.OnClick -= ClickHandler;
            _popupManager.OnPopupClose += PopupCloseHandler;
        }
        
        private void PopupCloseHandler(PopupId popupid)
        {
            // Closes of any other popup are ignored, and the handler stays attached.
            if (popupid != PopupId.ReceiptSalary)
                return;
            
            _popupManager.OnPopupClose -= PopupCloseHandler;
            EndStep();
        }
    }
}
