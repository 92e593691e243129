/*
 * Shows a text panel as a tutorial step: starting it passes the step itself to the controller's
 * TutorialText, which reads PosY, Text and AutoComplete. Some other caller must invoke EndStep,
 * which reports completion to the controller once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
    public class TutorialTextStep : AbstractTutorialStep
    {
        public float PosY { get; }
        public string Text { get; }
        public bool AutoComplete { get; }

        public TutorialTextStep(int stepId, List<GameObject> visibleObjects, 
            System.Action onStartAction, System.Action onEndAction, float posY, string text, bool autoComplete)
            : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
            PosY = posY;
            Text = text;
            AutoComplete = autoComplete;
        }

        public override void StartStep()
        {
            if (_started) return;
            _started = true;
            base.StartStep();

            // The step itself is passed, so the display reads position, text and auto-complete
            // from these properties.
            _tutorialController.TutorialText.Show(this);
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
