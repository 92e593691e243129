/*
 * Runs a tutorial step that finishes when the player clicks one tk2d UI item. Starting it makes
 * that item clickable through the controller's layers controller, may show the hand, and
 * subscribes EndStep to the item's OnClick. The click then runs EndStep, which unsubscribes, hides
 * the item's layer and the hand, and reports completion to the controller. The inherited _started
 * and _completed flags make each transition run only once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Tutorial
{
    public class TutorialClickButtonStep : AbstractTutorialStep
    {
        /// <summary>
        /// Called when the step starts, not when it is built, so the hand points at where the
        /// target is at that moment.
        /// </summary>
        public delegate Vector3 PositionGetter();
        
        protected readonly tk2dUIItem _clickItem;
        private readonly Vector3 _offset;
        private readonly bool _withHand;
        private readonly PositionGetter _positionGetter;

        public TutorialClickButtonStep(int stepId, List<GameObject> visibleObjects,
            System.Action onStartAction, System.Action onEndAction, tk2dUIItem clickItem, PositionGetter positionGetter, Vector3 offset, bool withHand) 
            : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
            _clickItem = clickItem;
            _positionGetter = positionGetter;
            _offset = offset;
            _withHand = withHand;
        }

        public override void StartStep()
        {
            if (_started) return;
            _started = true;
            base.StartStep();
            OnStartStep();

            _tutorialController.LayersController.SetClickable(_clickItem.gameObject);
            // The getter is called only when the hand is shown, so a step built with withHand
            // false can be given no getter.
            if(_withHand)
                _tutorialController.TutorialHand.Show(_positionGetter(), _offset);
        }

        public override void EndStep()
        {
            // The flag is set before teardown, so a second click or call returns at once.
            if (_completed) return;
            _completed = true;
            base.EndStep();
            OnEndStep();
            
            _tutorialController.LayersController.Hide(_clickItem.gameObject);
            _tutorialController.TutorialHand.Hide();
            
            // Reported last, after the item and hand are hidden, so the next step starts from a
            // clean screen.
            _tutorialController.CompleteStep(this);
        }

        /// <summary>
        /// Subclasses can override these hooks to change what ends the step; they run only inside
        /// the guarded StartStep and EndStep.
        /// </summary>
        protected virtual void OnStartStep()
        {
            _clickItem.OnClick += EndStep;
        }

        protected virtual void OnEndStep()
        {
            _clickItem.OnClick -= EndStep;
        }
    }
}
