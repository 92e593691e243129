/*
 * Tutorial step that completes when the roulette machine starts a spin. The handler removes itself
 * and calls EndStep, which reports the step to the controller.
 */
using System;
using System.Collections.Generic;
using MiniGames.Roulette;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialRouletteDropBallStep : AbstractTutorialStep
    {
        #region InjectFields

        [Inject] private readonly RouletteMachine _rouletteMachine;

        #endregion
        
        public TutorialRouletteDropBallStep(int stepId, List<GameObject> visibleObjects, Action onStartAction, Action onEndAction) : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
        }
        
        public override void StartStep()
        {
            base.StartStep();
            _rouletteMachine.OnStartSpin += StartSpinHandler;
        }

        private void StartSpinHandler()
        {
            _rouletteMachine.OnStartSpin -= StartSpinHandler;
            EndStep();
        }
                
        public override void EndStep()
        {
            // _completed makes EndStep do its work once. Any further call returns before hiding
            // objects or reporting completion again.
            if(_completed) 
                return;
            _completed = true;
            base.EndStep();
            _tutorialController.CompleteStep(this);
        }
    }
}
