/*
 * Tutorial step that completes when the roulette machine reports a spin result. The cell that came
 * up is not used.
 */
using System;
using System.Collections.Generic;
using MiniGames.Roulette;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialRouletteWaitResultStep : AbstractTutorialStep
    {
        #region InjectFields

        [Inject] private readonly RouletteMachine _rouletteMachine;

        #endregion
        
        public TutorialRouletteWaitResultStep(int stepId, List<GameObject> visibleObjects, Action onStartAction, Action onEndAction) : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
        }
        
        public override void StartStep()
        {
            base.StartStep();
            _rouletteMachine.OnSpinResult += SpinResultHandler;
        }

        private void SpinResultHandler(RouletteCell rouletteCell)
        {
            // Unsubscribing first means later spin results do not reach this step.
            _rouletteMachine.OnSpinResult -= SpinResultHandler;
            EndStep();
        }
                
        public override void EndStep()
        {
            // The _completed guard makes EndStep's body run once, so the controller receives
            // CompleteStep for this step a single time.
            if(_completed) 
                return;
            _completed = true;
            base.EndStep();
            _tutorialController.CompleteStep(this);
        }
    }
}
