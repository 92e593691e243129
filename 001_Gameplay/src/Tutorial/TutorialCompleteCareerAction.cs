/*
 * A click-button tutorial step that finishes when the user completes an activity of certain kinds,
 * not when a button is clicked. The handler added in OnStartStep is removed in OnEndStep, so it
 * listens to the activities service only while the step is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialCompleteCareerAction: TutorialClickButtonStep
    {
        #region InjectFields

        [Inject] private readonly UserActivitiesService _userActivitiesService;

        #endregion

        public TutorialCompleteCareerAction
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
            _userActivitiesService.OnCompleteAction += CompleteActionHandler;
            
        }
        
        protected override void OnEndStep()
        {
            _userActivitiesService.OnCompleteAction -= CompleteActionHandler;
        }

        private void CompleteActionHandler(UserActivityType userActivityType, string actionId)
        {
            // Only Politics, ShowBusiness and StartUp completions end the step. Any other activity
            // type is ignored and the step keeps waiting.
            if (userActivityType != UserActivityType.Politics && userActivityType != UserActivityType.ShowBusiness &&
                userActivityType != UserActivityType.StartUp)
                return;

            EndStep();

        }
    }
}
