/*
 * Builds the main gameplay screen tutorial from three groups of steps, each made by its own method
 * and joined in order. The first group introduces the picked career and points at the career
 * button. The second covers the health and happiness buttons. The third ends the whole tutorial.
 * The step numbers jump between groups (2 to 24, 25 to 42) because the other screen managers here
 * build the steps in between.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;
using Zenject;

namespace Tutorial
{
    public class TutorialManagerGameplay : AbstractTutorialManager
    {
        #region InjectFields

        [Inject] private readonly GameplaySceneController _gameplaySceneController;

        #endregion

        #region SerializeFields

        [SerializeField] private tk2dUIItem _careerButtonUiItem;
        [SerializeField] private tk2dUIItem _healthButtonUiItem;
        [SerializeField] private tk2dUIItem _happinessButtonUiItem;
        [SerializeField] private GameObject _moneyCurrencyView;
        [SerializeField] private GameObject _character;

        #endregion

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // The groups are appended in FirstOpening, SecondOpening, ThirdOpening order, so the
            // list runs steps 1, 2, 24, 25, 42.
            var steps = new List<AbstractTutorialStep>();
            
            steps.AddRange(FirstOpening());
            steps.AddRange(SecondOpening());
            steps.AddRange(ThirdOpening());

            return steps;
        }

        /// <summary>
        /// Step 1 shows the tutorial camera when it starts, and step 2 points at the career button
        /// with the pointer half a unit above it.
        /// </summary>
        private List<AbstractTutorialStep> FirstOpening()
        {
            var steps = new List<AbstractTutorialStep>();
            
            // string.Format fills the Tutorial.Gameplay.1 text with the localized career name.
            // That name is looked up with the key Activity.<career>, built from
            // PickedCareer.ToString().
            steps.Add(_factory.GetNewTextStep
            (
                1,
                null,
                () => _tutorialController.TutorialCamera.Show(),
                null,
                0f,
                string.Format(
                    _localizationController.GetText("Tutorial.Gameplay.1"),
                    _localizationController.GetText($"Activity.{_tutorialController.PickedCareer.ToString()}")),
                true
            ));
            
            steps.Add(_factory.GetNewClickButtonStep
            (
                stepId: 2,
                clickItem: _careerButtonUiItem,
                positionGetter: () => _careerButtonUiItem.transform.position + new Vector3(0f, 0.5f, 0f),
                offset: Vector3.up
            ));
            
            return steps;
        }
        
        /// <summary>
        /// Step 24 reveals both the health and happiness buttons during its text. Step 25 then
        /// keeps only the health button revealed while pointing at the happiness button.
        /// </summary>
        private List<AbstractTutorialStep> SecondOpening()
        {
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep(
                    24,
                    new List<GameObject> {_healthButtonUiItem.gameObject, _happinessButtonUiItem.gameObject},
                    null,
                    null,
                    0f,
                    _localizationController.GetText("Tutorial.Gameplay.24"),
                    true
                ),
                
                _factory.GetNewClickButtonStep
                (
                    stepId: 25,
                    visibleObjects: new List<GameObject> {_healthButtonUiItem.gameObject},
                    clickItem: _happinessButtonUiItem,
                    positionGetter: () => _happinessButtonUiItem.transform.position + new Vector3(2f, -0.5f, 0f),
                    offset: new Vector3(-1f, -1f, 0f)
                ),
            };
        }
        
        /// <summary>
        /// The final step 42 hides the current gameplay screen when it starts.
        /// </summary>
        private List<AbstractTutorialStep> ThirdOpening()
        {
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep
                (
                    42,
                    new List<GameObject> {_moneyCurrencyView, _character},
                    () => _gameplaySceneController.HideScreen(),
                    () =>
                    {
                        // The end callback puts the character on the Default(Character) layer,
                        // hides the tutorial text, and then marks the whole tutorial complete
                        // through the controller.
                        _character.SetLayerRecursively(LayerMask.NameToLayer("Default(Character)"));
                        _tutorialController.TutorialText.Hide();
                        _tutorialController.Complete();
                    },
                    4f,
                    _localizationController.GetText("Tutorial.Gameplay.42"),
                    false
                )
            };
        }
    }
}
