/*
 * Tutorial step that waits for a tutorial note to be clicked in the karaoke mini game. It listens
 * to a static KaraokeNote event from StartStep until EndStep.
 */
using System;
using System.Collections.Generic;
using MiniGames.Karaoke;
using UnityEngine;

namespace Tutorial
{
    public class TutorialKaraokeWaitForNoteClickStep: AbstractTutorialStep
    {
        public TutorialKaraokeWaitForNoteClickStep(int stepId, List<GameObject> visibleObjects, Action onStartAction, Action onEndAction) : base(stepId, visibleObjects, onStartAction, onEndAction)
        {
        }

        public override void StartStep()
        {
            base.StartStep();
            KaraokeNote.OnTutorialNoteClick += TutorialNoteClickHandler;
        }

        public override void EndStep()
        {
            base.EndStep();
            KaraokeNote.OnTutorialNoteClick -= TutorialNoteClickHandler;
        }

        private void TutorialNoteClickHandler()
        {
            // EndStep runs first, which detaches the static handler, so a later note click cannot
            // complete this step a second time.
            EndStep();
            _tutorialController.CompleteStep(this);
        }
    }
}
