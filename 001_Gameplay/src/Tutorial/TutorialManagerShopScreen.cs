/*
 * Builds the shop screen tutorial from two groups joined in order: steps 13 and 14, then 19 and
 * 20. Each group reveals the character, the money view and the buy button during a text. The first
 * group then points at the work button. The second points at the buy button and hides the tutorial
 * text when that step ends. Steps 15 to 18 belong to the fast work screen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManagerShopScreen : AbstractTutorialManager
    {
        #region SerializeFields

        [SerializeField] private GameObject _moneyCurrencyView;
        [SerializeField] private GameObject _characterGameObject;

        [SerializeField] private tk2dUIItem _buyButton;
        [SerializeField] private tk2dUIItem _workButton;

        #endregion

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // FirstOpening is added before SecondOpening, so the list reads 13, 14, 19, 20.
            var steps = new List<AbstractTutorialStep>();
            
            steps.AddRange(FirstOpening());
            steps.AddRange(SecondOpening());

            return steps;
        }
        
        /// <summary>
        /// Step 14 keeps the same three objects revealed while its click target is the work button,
        /// with the pointer half a unit above it.
        /// </summary>
        private List<AbstractTutorialStep> FirstOpening()
        {
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep
                (
                    13,
                    new List<GameObject>{_characterGameObject, _moneyCurrencyView, _buyButton.gameObject},
                    null,
                    null,
                    5.6f,
                    _localizationController.GetText("Tutorial.Gameplay.13"),
                    true
                ),
                
                _factory.GetNewClickButtonStep(
                    14,
                    new List<GameObject>{_characterGameObject, _moneyCurrencyView, _buyButton.gameObject},
                    clickItem: _workButton,
                    positionGetter: () => _workButton.transform.position + new Vector3(0f, 0.5f,0f),
                    offset: Vector3.up
                )
            };
        }
        
        /// <summary>
        /// Unlike step 19, step 20 leaves the buy button out of visibleObjects, while its pointer
        /// sits 0.3 units above that button.
        /// </summary>
        private List<AbstractTutorialStep> SecondOpening()
        {
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep
                (
                    19,
                    new List<GameObject>{_characterGameObject, _moneyCurrencyView, _buyButton.gameObject},
                    null,
                    null,
                    5.6f,
                    _localizationController.GetText("Tutorial.Gameplay.19"),
                    true
                ),
                
                _factory.GetNewClickButtonStep
                (
                    stepId: 20,
                    visibleObjects: new List<GameObject>{_characterGameObject, _moneyCurrencyView},
                    onEndAction: () => _tutorialController.TutorialText.Hide(),
                    clickItem: _buyButton,
                    positionGetter: () => _buyButton.transform.position + new Vector3(0f, 0.3f, 0f),
                    offset: Vector3.up
                )
            };
        }
    }
}
