/*
 * Builds the happiness screen tutorial, steps 26 to 33, around the first panel of the happiness
 * actions page. Three text steps each pulse one of the low, middle and high happiness sprites with
 * a looping tween stored in _tween. Each of these steps kills that tween and fades its sprite out
 * when it ends. Between those texts the player clicks the panel button once and then six times,
 * and the last step points at the health button.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gameplay;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManagerHappinessScreen : AbstractTutorialManager
    {
        #region SerializeFields

        [SerializeField] private GameObject _happinessWalletView;
        [SerializeField] private tk2dBaseSprite _lowHappinesSprite;
        [SerializeField] private tk2dBaseSprite _midleHappinesSprite;
        [SerializeField] private tk2dBaseSprite _hightHappinesSprite;
        [SerializeField] private HappinessActionsPage _happinessActionsPage;
        [SerializeField] private tk2dUIItem _healthButton;

        #endregion

        /// <summary>
        /// Holds the pulse tween that a text step's start callback creates, so the matching end
        /// callback can kill it.
        /// </summary>
        private Tween _tween;

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // Panels[0] is the first action panel, so the list must not be empty.
            var buttonDoPanel = _happinessActionsPage.Panels[0];

            // The button object is found by the child path availableState/buttonDo. Find returns
            // null when a child is missing, and the next call then throws.
            var buttonDoUiItem = buttonDoPanel.transform.Find("availableState").Find("buttonDo").gameObject;
            
            // Step 28 waits on the panel button as a click-button step, and step 30 on the same
            // button needs six clicks. Step 32 passes null visible objects, so nothing extra is
            // revealed.
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep(
                    26,
                    new List<GameObject>{_happinessWalletView, buttonDoUiItem},
                    () => _tween = SpritePulse(_lowHappinesSprite),
                    () =>
                    {
                        _tween.Kill();
                        // The loop is killed first so it cannot raise the alpha again while this
                        // fade takes it back to 0 over 0.2 seconds.
                        _lowHappinesSprite.SetAlpha(0f, 0.2f);
                    },
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.26"),
                    false
                ),
                
                _factory.GetNewTextStep(
                    27,
                    new List<GameObject>{_happinessWalletView, buttonDoUiItem},
                    null,
                    null,
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.27"),
                    true
                ),

                _factory.GetNewClickButtonStep
                (
                    stepId: 28,
                    visibleObjects: new List<GameObject> {_happinessWalletView},
                    clickItem: buttonDoPanel.UiItem,
                    positionGetter: () => buttonDoPanel.transform.position + new Vector3(3f, -1.2f, 0f),
                    offset: Vector3.down
                ),

                _factory.GetNewTextStep(
                    29,
                    new List<GameObject>{_happinessWalletView, buttonDoUiItem},
                    () => _tween = SpritePulse(_midleHappinesSprite),
                    () =>
                    {
                        _tween.Kill();
                        _midleHappinesSprite.SetAlpha(0f, 0.2f);
                    },
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.29"),
                    true
                ),
                
                _factory.GetNewNumberAction
                (
                    stepId: 30,
                    visibleObjects: new List<GameObject> {_happinessWalletView},
                    clickItem: buttonDoPanel.UiItem,
                    positionGetter: () => buttonDoPanel.transform.position + new Vector3(3f, -1.2f, 0f),
                    offset: Vector3.down,
                    clickCount: 6
                ),
                
                _factory.GetNewTextStep(
                    31,
                    new List<GameObject>{_happinessWalletView, buttonDoUiItem},
                    () => _tween = SpritePulse(_hightHappinesSprite),
                    () =>
                    {
                        _tween.Kill();
                        _hightHappinesSprite.SetAlpha(0f, 0.2f);
                    },
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.31"),
                    false
                ),
                
                _factory.GetNewTextStep(
                    32,
                    null,
                    null,
                    null,
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.32"),
                    true
                ),
                
                _factory.GetNewClickButtonStep
                (
                    stepId: 33,
                    clickItem: _healthButton,
                    positionGetter: () => _healthButton.transform.position + new Vector3(0f, 1f,0f),
                    offset: Vector3.up
                )
            };
        }

        /// <summary>
        /// Returns a tween that raises the sprite's alpha to 1 over 0.8 seconds, linearly, after a
        /// 1 second delay. It repeats without end (-1 loops) in yoyo mode, so the sprite fades in
        /// and out until the tween is killed.
        /// </summary>
        private Tween SpritePulse(tk2dBaseSprite sprite)
        {
            return sprite.SetAlpha(1f, 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(1f);
        }
    }
}
