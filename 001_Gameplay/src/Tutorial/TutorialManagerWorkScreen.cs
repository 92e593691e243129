/*
 * Builds the work screen tutorial, steps 22 and 23, around the first panel of the work page. A
 * text names that panel's job, and the next step points at the panel's button and hides the
 * gameplay screen when the step ends.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialManagerWorkScreen : AbstractTutorialManager
    {
        #region InjectFields

        [Inject] private readonly GameplaySceneController _gameplaySceneController;

        #endregion

        #region SerializeFields

        [SerializeField] private WorkPage _workPage;

        #endregion

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // Panels[0] must exist, or indexing throws.
            var buttonDoPanel = _workPage.Panels[0];
            
            // The job name is looked up with the key Work.<id> from the panel's WorkSettings and
            // put into the Tutorial.Gameplay.22 text with string.Format. The pointer sits at the
            // panel position plus (3.6, -2.3, 0).
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep
                (
                    22,
                    new List<GameObject> {buttonDoPanel.gameObject},
                    null,
                    null,
                    -5f,
                    string.Format(_localizationController.GetText("Tutorial.Gameplay.22"),
                        _localizationController.GetText($"Work.{buttonDoPanel.WorkSettings.Id}")),
                    true
                ),
                
                _factory.GetNewClickButtonStep
                (
                    stepId: 23,
                    onEndAction: () => _gameplaySceneController.HideScreen(),
                    clickItem: buttonDoPanel.UiItem,
                    positionGetter: () => buttonDoPanel.transform.position + new Vector3(3.6f, -2.3f, 0f),
                    offset: Vector3.down
                )
            };
        }
    }
}
