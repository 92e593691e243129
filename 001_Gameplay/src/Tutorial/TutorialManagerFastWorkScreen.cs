/*
 * Builds the fast work screen tutorial, steps 15 to 18, around the third panel of the fast work
 * actions page. The player reads a text, clicks that panel's button four times, reads a second
 * text, and is then pointed at the shop button. The money view is revealed in every one of these
 * steps.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;
using UserData;
using Zenject;

namespace Tutorial
{
    public class TutorialManagerFastWorkScreen : AbstractTutorialManager
    {
        #region InjectFields

        [Inject] private readonly UserWalletService _userWalletService;

        #endregion

        #region SerializeFields

        [SerializeField] private GameObject _moneyCurrencyView;
        [SerializeField] private FastWorkActionsPage _fastWorkActionsPage;
        [SerializeField] private tk2dUIItem _shopButton;

        #endregion

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // Panels[2] is the third panel, so the list must hold at least three panels or
            // indexing throws.
            var buttonDoPanel = _fastWorkActionsPage.Panels[2];

            // Step 15's start callback adds one energy through the wallet service. Step 16 ends
            // only after four clicks on the same panel button, with the pointer at the button
            // position plus (3, -1.2, 0). Step 18 points at the shop button half a unit up and
            // right of it.
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep
                (
                    15,
                    new List<GameObject> {_moneyCurrencyView, buttonDoPanel.gameObject},
                    () => _userWalletService.Energy++, 
                    null,
                    4.5f,
                    _localizationController.GetText("Tutorial.Gameplay.15"),
                    true
                ),
                
                _factory.GetNewNumberAction
                (
                    stepId: 16,
                    visibleObjects: new List<GameObject> {_moneyCurrencyView},
                    clickItem: buttonDoPanel.UiItem,
                    positionGetter: () => buttonDoPanel.UiItem.transform.position + new Vector3(3f, -1.2f, 0f),
                    offset: Vector3.down,
                    clickCount: 4
                ),
                
                _factory.GetNewTextStep
                (
                    17,
                    new List<GameObject> {_moneyCurrencyView},
                    null,
                    null,
                    4.5f,
                    _localizationController.GetText("Tutorial.Gameplay.17"),
                    true
                ),
                
                _factory.GetNewClickButtonStep
                (
                    18,
                    new List<GameObject> {_moneyCurrencyView},
                    clickItem: _shopButton,
                    positionGetter: () => _shopButton.transform.position + new Vector3(0.5f, 0.5f,0f),
                    offset: new Vector3(1f, 1f, 0f)
                ),
            };
        }
    }
}
