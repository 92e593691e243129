/*
 * Builds the health screen tutorial, steps 34 to 40, around the first panel of the health actions
 * page. Text steps pulse the middle, high and low health sprites through _tween and pulse the
 * energy timer label's scale between 1 and 1.2. The player clicks the panel button four times,
 * then four more times once the money view is shown. The last step hides the tutorial text when it
 * ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gameplay;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManagerHealthScreen : AbstractTutorialManager
    {
        #region SerializeFields

        [SerializeField] private GameObject _healthWalletView;
        [SerializeField] private GameObject _moneyWalletView;
        [SerializeField] private GameObject _energyTimerLabel;
        [SerializeField] private tk2dBaseSprite _lowHealthSprite;
        [SerializeField] private tk2dBaseSprite _midleHealthSprite;
        [SerializeField] private tk2dBaseSprite _hightHealthSprite;
        [SerializeField] private HealthActionsPage _healthActionsPage;

        #endregion

        /// <summary>
        /// Pulse tween of the current text step's health sprite. The label's scale tween is not
        /// kept in a field and is stopped with DOKill on its transform instead.
        /// </summary>
        private Tween _tween;

        protected override List<AbstractTutorialStep> GetSteps()
        {
            // Panels[0] must exist. Every click step here targets this panel's UiItem, with the
            // pointer at the panel position plus (3, -1.2, 0).
            var buttonDoPanel = _healthActionsPage.Panels[0];

            // The label scale pulse starts in step 34 and stops when it ends. It starts again in
            // step 37 and keeps running through step 38, whose end callback stops it and scales
            // the label back to 1.
            return new List<AbstractTutorialStep>
            {
                _factory.GetNewTextStep(
                    34,
                    new List<GameObject>{_healthWalletView, _energyTimerLabel},
                    () =>
                    {
                        _tween = SpritePulse(_midleHealthSprite);
                        // DOScale grows the label to 1.2 times its size over 0.4 seconds and back,
                        // looping without end, until DOKill is called on the same transform.
                        _energyTimerLabel.transform.DOScale(Vector3.one * 1.2f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    },
                    () =>
                    {
                        _tween.Kill();
                        _midleHealthSprite.SetAlpha(0f, 0.2f);
                        // DOKill must come before the reset tween, or the endless loop would keep
                        // driving the scale against it.
                        _energyTimerLabel.transform.DOKill();
                        _energyTimerLabel.transform.DOScale(Vector3.one, 0.2f);
                    },
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.34"),
                    false
                ),

                _factory.GetNewTextStep(
                    35,
                    new List<GameObject>{_healthWalletView, _energyTimerLabel, buttonDoPanel.gameObject},
                    null,
                    null,
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.35"),
                    true
                ),
                
                _factory.GetNewNumberAction(
                    stepId: 36,
                    visibleObjects: new List<GameObject>{_healthWalletView, _energyTimerLabel},
                    clickItem: buttonDoPanel.UiItem,
                    positionGetter: () => buttonDoPanel.transform.position + new Vector3(3f, -1.2f, 0f),
                    offset: Vector3.down,
                    clickCount: 4
                ),
                
                _factory.GetNewTextStep(
                    37,
                    new List<GameObject>{_healthWalletView, _energyTimerLabel},
                    () =>
                    {
                        _tween = SpritePulse(_hightHealthSprite);
                        _energyTimerLabel.transform.DOScale(Vector3.one * 1.2f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    },
                    () =>
                    {
                        _tween.Kill();
                        _hightHealthSprite.SetAlpha(0f, 0.2f);
                    },
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.37"),
                    false
                ),
                
                _factory.GetNewTextStep(
                    38,
                    new List<GameObject>{_healthWalletView, _energyTimerLabel},
                    () => _tween = SpritePulse(_lowHealthSprite),
                    () =>
                    {
                        _tween.Kill();
                        _lowHealthSprite.SetAlpha(0f, 0.2f);
                        _energyTimerLabel.transform.DOKill();
                        _energyTimerLabel.transform.DOScale(Vector3.one, 0.2f);
                    },
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.38"),
                    false
                ),
                
                _factory.GetNewTextStep
                (
                    39,
                    new List<GameObject> {_moneyWalletView},
                    null,
                    null,
                    -5f,
                    _localizationController.GetText("Tutorial.Gameplay.39"),
                    true
                ),
                
                _factory.GetNewNumberAction(
                    stepId: 40,
                    visibleObjects: new List<GameObject>{_moneyWalletView},
                    onEndAction: () => _tutorialController.TutorialText.Hide(),
                    clickItem: buttonDoPanel.UiItem,
                    positionGetter: () => buttonDoPanel.transform.position + new Vector3(3f, -1.2f, 0f),
                    offset: Vector3.down,
                    clickCount: 4
                )
            };
        }

        private Tween SpritePulse(tk2dBaseSprite sprite)
        {
            // This is the same pulse as in the happiness tutorial: alpha to 1 over 0.8 seconds,
            // linear, repeating in yoyo mode after a 1 second delay, until killed.
            return sprite.SetAlpha(1f, 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(1f);
        }
    }
}
