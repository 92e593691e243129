/*
 * Base for per-screen tutorial managers. Subclasses provide the step list, and this class starts
 * whichever step matches TutorialController.CurrentTutorialStep. When enabled, and only if the
 * tutorial is not completed, it waits _startDelay seconds, subscribes to OnStartStep, and starts
 * the current step. Later step changes arrive through that event, and OnDisable unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Localization;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public abstract class AbstractTutorialManager : MonoBehaviour
    {
        [Inject] protected readonly ILocalizationController _localizationController;
        [Inject] protected readonly TutorialStepFactory _factory;
        [Inject] protected readonly TutorialController _tutorialController;

        [SerializeField] private float _startDelay;

        private List<AbstractTutorialStep> _steps;

        /// <summary>
        /// Built once on first use through the subclass's GetSteps, then cached. Subclass
        /// references are read at that moment, not at Awake.
        /// </summary>
        private List<AbstractTutorialStep> Steps => _steps = _steps ?? GetSteps();

        protected abstract List<AbstractTutorialStep> GetSteps();

        private void OnEnable()
        {
            // A completed tutorial means no coroutine runs and no event subscription is made.
            if (_tutorialController.IsTutorialCompleted) return;
            StartCoroutine(StartTutorialManager());
        }

        private void OnDisable()
        {
            // Removing a handler that was never added is a no-op. This is safe if the object is
            // disabled before the delay ends.
            _tutorialController.OnStartStep -= StartStepHandler;
        }

        /// <summary>
        /// The event argument is ignored, and the controller's current step is read instead.
        /// </summary>
        private void StartStepHandler(int stepId)
        {
            StartStep(_tutorialController.CurrentTutorialStep);
        }

        private IEnumerator StartTutorialManager()
        {
            yield return new WaitForSeconds(_startDelay);
            // Subscribes only after the delay, so step changes during the delay are picked up by
            // the direct StartStep call below, not by the event.
            _tutorialController.OnStartStep += StartStepHandler;
            StartStep(_tutorialController.CurrentTutorialStep);
        }

        private void StartStep(int stepId)
        {
            // A manager only holds its own screen's steps. An id with no match, such as a step
            // handled by another manager, is silently ignored.
            var step = Steps.FirstOrDefault(a => a.StepId == stepId);
            if (step == null) return;
            step.StartStep();
        }
    }
}
