/*
 * Tutorial step that completes one second after the slots game reports a spin result, using a
 * DOTween sequence as the delay.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MiniGames.Slots;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialSlotsWaitResultStep : AbstractTutorialStep
    {
        #region InjectFields

        [Inject] private readonly SlotsGameController _slotsGameController;

        #endregion
        public TutorialSlotsWaitResultStep(int stepId, List<GameObject> visibleObjects, Action onStartAction, Action onEndAction) : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
        }
        
        public override void StartStep()
        {
            base.StartStep();
            _slotsGameController.OnSpinResult += SpinResultHandler;
        }
        
        private void SpinResultHandler()
        {
            _slotsGameController.OnSpinResult -= SpinResultHandler;
            // The sequence waits one second with AppendInterval and then calls EndStep. The
            // handler is already removed, so only the first result schedules this.
            DOTween.Sequence().AppendInterval(1f).AppendCallback(EndStep);
        }
                
        public override void EndStep()
        {
            // This guard makes EndStep report completion once, even if it is also called from
            // elsewhere before the delayed call fires.
            if(_completed) 
                return;
            _completed = true;
            base.EndStep();
            _tutorialController.CompleteStep(this);
        }
    }
}
