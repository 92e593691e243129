/*
 * Ends itself after a fixed delay: StartStep schedules EndStep with a DOTween sequence _time
 * seconds later, and EndStep reports completion to the controller once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Tutorial
{
    public class TutorialWaitForTimeStep : AbstractTutorialStep
    {
        private readonly float _time;

        public TutorialWaitForTimeStep(int stepId, List<GameObject> visibleObjects, 
           System.Action onStartAction, System.Action onEndAction, float time)
            : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
            _time = time;
        }

        public override void StartStep()
        {
            // There is no start guard, so starting twice schedules two callbacks; the _completed
            // check lets only the first one count.
            base.StartStep();
            DOTween.Sequence().AppendInterval(_time).AppendCallback(EndStep);
        }

        public override void EndStep()
        {
            if (_completed) return;
            _completed = true;
            base.EndStep();
            _tutorialController.CompleteStep(this);
        }
    }
}
