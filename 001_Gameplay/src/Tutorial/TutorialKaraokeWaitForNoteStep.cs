/*
 * Tutorial step that waits for a tutorial note to become active in the karaoke mini game. It
 * listens to a static KaraokeNote event from StartStep until EndStep.
 */
using System;
using System.Collections.Generic;
using MiniGames.Karaoke;
using UnityEngine;

namespace Tutorial
{
    public class TutorialKaraokeWaitForNoteStep: AbstractTutorialStep
    {
        public TutorialKaraokeWaitForNoteStep(int stepId, List<GameObject> visibleObjects, Action onStartAction, Action onEndAction) : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
        }

        public override void StartStep()
        {
            base.StartStep();
            KaraokeNote.OnTutorialNoteActivate += TutorialNoteActivateHandler;
        }

        public override void EndStep()
        {
            base.EndStep();
            KaraokeNote.OnTutorialNoteActivate -= TutorialNoteActivateHandler;
        }

        private void TutorialNoteActivateHandler()
        {
            // EndStep detaches the static handler before the controller is told the step is done,
            // so a second activation cannot report it again.
            EndStep();
            _tutorialController.CompleteStep(this);
        }
    }
}
