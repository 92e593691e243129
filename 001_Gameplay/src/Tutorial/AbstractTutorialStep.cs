/*
 * Base class for a single tutorial step. It keeps the step's number, a list of scene objects to
 * reveal, and two optional callbacks. StartStep reveals the objects through the tutorial
 * controller's layers controller and then runs the start callback. EndStep hides the same objects
 * and then runs the end callback. Subclasses override these methods or add hooks to react to game
 * events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public abstract class AbstractTutorialStep
    {
        #region InjectFields

        [Inject] protected readonly TutorialController _tutorialController;

        #endregion
        
        public int StepId{ get; }

        private List<GameObject> _visibleObjects { get; }
        private Action _onStartAction { get; }
        private Action _onEndAction { get; }
        
        protected bool _started;
        /// <summary>
        /// The roulette and slots steps set this on their first EndStep, so any later EndStep call
        /// returns early.
        /// </summary>
        protected bool _completed;

        protected AbstractTutorialStep(int stepId, List<GameObject> visibleObjects,  Action onStartAction, Action onEndAction)
        {
            StepId = stepId;
            _visibleObjects = visibleObjects;
            _onStartAction =  onStartAction;
            _onEndAction = onEndAction;
        }
        
        public virtual void StartStep()
        {
            // Managers pass null here (for example step 1 in TutorialManagerGameplay), so the list
            // is checked before ForEach.
            if (!_visibleObjects.IsNullOrEmpty())
                _visibleObjects.ForEach(_tutorialController.LayersController.SetVisible);
            
            _onStartAction?.Invoke();
        }
        
        public virtual void EndStep()
        {
            if (!_visibleObjects.IsNullOrEmpty())
                _visibleObjects.ForEach(_tutorialController.LayersController.Hide);
            
            _onEndAction?.Invoke();
        }

    }
}
