/*
 * Runs the slots mini-game. SpinButtonClick deducts the bet from the wallet and starts
 * SpinCoroutine. That coroutine draws a combination from the probability table and waits for the
 * machine's reel animation. It then pays back the bet times the combination's coefficient, plays
 * win, jackpot or lose effects and logs analytics. On first launch, Awake starts a 20-step
 * tutorial driven by the base class. Tutorial spins skip the availability check and the random
 * draw, using fixed table inputs instead.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace MiniGames.Slots
{
    public class SlotsGameController : AbstractMiniGameController
    {
        #region Params

        /// <summary>
        /// Prefs key for the first-start flag.
        /// </summary>
        private const string SlotsFirstStart = "SLOTS_FIRST_START";
        
		/// <summary>
		/// These fields hide the base class's protected fields of the same names, so code in this
		/// class reads these fields rather than the base ones.
		/// </summary>
		[Inject] readonly IDebugService _debugService;
		[Inject] readonly Localization.ILocalizationController _localizationController;
		[Inject] readonly UserData.UserWalletService _userWalletService;
		[Inject] readonly SlotsProbabilityTable _probabilityTable;
		[Inject] readonly GameSettings.AchivementsService _achivementsService;
		[Inject] readonly SoundManager _soundManager;
		[Inject] readonly UserData.MiniGamesService _miniGamesService;
		[Inject] readonly PopupManager _popupManager;

        /// <summary>
        /// True from an accepted click until the payout is made and the bet reset; while true,
        /// further clicks only play the negative sound.
        /// </summary>
        public bool IsSpined { get; private set; }
        
        [SerializeField] private SlotsMachine _machine;
        [SerializeField] private SlotsBet _bet;
        [SerializeField] private TMPro.TextMeshPro _resultLabel;
        [SerializeField] private Gradient _textWinColors;
        [SerializeField] private Gradient _textLoseColors;
        
        [SerializeField] private ParticleSystem _winParticleSystems;
        [SerializeField] private List<ParticleSystem> _particleSystems = new List<ParticleSystem>();
        
        [SerializeField] private ParticleSystem _jackPotParticleSystems;
        [SerializeField] private List<SlotsStarAnimation> _starAnimations = new List<SlotsStarAnimation>();
        
        
        [Header("Tutorial")] 
        [SerializeField] private GameObject _backButton;
        [SerializeField] private GameObject _tutorialMoneyGift;
        [SerializeField] private GameObject _moneyView;
        
        [SerializeField] private tk2dUIItem _spinButton;
        [SerializeField] private tk2dUIItem _bet10;
        [SerializeField] private tk2dUIItem _bet25;
        [SerializeField] private tk2dUIItem _bet50;
        
        /// <summary>
        /// Set by tutorial step 18 when the spin button is clicked, so the third tutorial spin uses
        /// table input 50 instead of 100.
        /// </summary>
        private bool _tutorialForcedWin;
        
        public event System.Action OnSpinResult = () => {};

        /// <summary>
        /// Defaults to true, so the tutorial runs on every launch until it is completed once.
        /// </summary>
        protected override SerializedPrefsBool _isFirstStartPrefs { get; } = new SerializedPrefsBool(SlotsFirstStart, true);

        #endregion

        /// <summary>
        /// base.Awake runs first so the state table and character exist before the tutorial can
        /// start.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            SetResultText(string.Empty);
            
            if (_isFirstStartPrefs.Value)
            {
                StartTutorial();
            }
        }

        #region Spin

        /// <summary>
        /// Checks run in order: game availability (skipped in tutorial, shows the closed popup),
        /// then spin in progress or zero bet. The bet is taken from the wallet here, before the
        /// spin, and winnings are added back at the end of SpinCoroutine.
        /// </summary>
        public void SpinButtonClick()
        {
            if (!IsTutorialMode && !_miniGamesService.IsGameAvailable(MiniGameId.slots))
            {
                _popupManager.ShowPopup(PopupId.MiniGameClosed, null, MiniGameId.slots);
                return;
            }
            
            if (IsSpined || _bet.Value == 0)
            {
                _soundManager.PlaySfx("s_negative");
                return;
            }
            
            IsSpined = true;
            _soundManager.PlaySfx("s_slot_spinStart");
            _resultLabel.text = string.Empty;
            _userWalletService.Money -= _bet.Value;

            if(!IsTutorialMode)
            {
                _miniGamesService.StartGame(MiniGameId.slots);
            }

            StartCoroutine(SpinCoroutine());
        }
        
        private IEnumerator SpinCoroutine()
        {
            SetResultText(string.Empty);
            _soundManager.PlaySfx("s_slot_spin");
            
            SlotsProbabilityValue probabilityValue;

            // Tutorial spins always pass a fixed input, 100 for the first two rounds and 50 once
            // _tutorialForcedWin is set. Real spins pass a random value between 0 and 100.
            if(IsTutorialMode)
            {
                probabilityValue = _tutorialForcedWin ? _probabilityTable.GetCombination(50) : _probabilityTable.GetCombination(100);
            }
            else
            {
                float randomValue = Random.RandomRange(0f, 100f);
                probabilityValue = _probabilityTable.GetCombination(randomValue);
            }
            
            // Reads three reel values, as GetResultString and the machine spin also do.
            _debugService.Log($"{probabilityValue.Values[0]} {probabilityValue.Values[1]} {probabilityValue.Values[2]}", Color.cyan);
            
            // Waits for the reel animation to finish so the result and effects appear only after
            // the reels stop.
            yield return StartCoroutine(_machine.SpinCoroutine(probabilityValue.Values));
            OnSpinResult();
            
            // A coefficient of exactly 5000 picks the jackpot effects, any other positive
            // coefficient the win effects, and zero or less the lose effect.
            if (probabilityValue.Coef == 5000)
            {
                JackPotAnimation();
            }
            else if (probabilityValue.Coef > 0)
            {
                WinAnimation();
            }
            else
            {
                LoseAnimation();
            }
            
            // Payout is the bet times the coefficient, rounded up. For example, bet 10 with
            // coefficient 2 pays back 20 (net +10), and coefficient 0 pays nothing, so the whole
            // bet is lost.
            int result = Mathf.CeilToInt(_bet.Value * probabilityValue.Coef);
            SetResultText(GetResultString(probabilityValue, result));
            _userWalletService.Money += result;
            _achivementsService.IncAchivement(AchivementId.MiniGameCasinoEarned, result);

            // Counts as a win for analytics when the payout at least returns the bet; bet 10 with
            // coefficient 1 pays 10 and is logged as a win.
            if (result >= _bet.Value)
            {
                WinGameEvent();
            }
            else
            {
                LoseGameEvent();
            }
            
            // The bet and IsSpined are reset before the one-second wait, so a new spin can be
            // started before TryShowAds runs.
            _bet.Reset();
            IsSpined = false;

            yield return new WaitForSeconds(1f);
            
            TryShowAds();
        }
        
        /// <summary>
        /// The jackpot text depends only on three Sevens, not on the coefficient used for the
        /// effects. Otherwise a positive result picks the win text with the amount formatted in,
        /// and zero picks the lose text.
        /// </summary>
        private string GetResultString(SlotsProbabilityValue probabilityValue, int result)
        {
            if (probabilityValue.Values[0] == SlotsValue.Seven && probabilityValue.Values[1] == SlotsValue.Seven && probabilityValue.Values[2] == SlotsValue.Seven)
            {
                return string.Format(_localizationController.GetText("Minigame.Casino.Slots.Jackpot"), result.ToString());
            }

            return result > 0 
                ? string.Format(_localizationController.GetText("Minigame.Casino.Slots.Win"), result.ToString()) 
                : _localizationController.GetText("Minigame.Casino.Slots.Loose");
        }
        
        #endregion

        #region Animations
        
        /// <summary>
        /// The label scales toward 1.1 over 0.4 s, yoyoing 6 times for 2.4 s in all, while its
        /// colour follows the win gradient over 2 s.
        /// </summary>
        private void WinAnimation()
        {
            _soundManager.PlaySfx("s_roulette_win");
            
            _winParticleSystems.Play();
            _particleSystems.ForEach(a => a.Play());

            _resultLabel.transform.DOScale(Vector3.one * 1.1f, 0.4f).SetLoops(6, LoopType.Yoyo).SetEase(Ease.Linear);
            _resultLabel.SetGradientColor(_textWinColors, 2f, null);
        }
        
        /// <summary>
        /// A faster and larger pulse than a win: 12 yoyo loops of 0.2 s toward 1.2, plus the star
        /// rotations.
        /// </summary>
        private void JackPotAnimation()
        {
            _jackPotParticleSystems.Play();
            _particleSystems.ForEach(a => a.Play());
            _starAnimations.ForEach(a => a.RotateStar());

            _resultLabel.transform.DOScale(Vector3.one * 1.2f, 0.2f).SetLoops(12, LoopType.Yoyo).SetEase(Ease.Linear);
            _resultLabel.SetGradientColor(_textWinColors, 2f, null);
        }
        
        private void LoseAnimation()
        {
            _resultLabel.SetGradientColor(_textLoseColors, 2f, null);
        }

        #endregion

        #region Helpers

        private void SetResultText(string text)
        {
            _resultLabel.text = text;
        }
        
        #endregion

        #region Tutorial

        /// <summary>
        /// Ids run 1 to 20 without gaps because the base handler starts id + 1 after each
        /// completion. Steps 5–8, 11–14 and 16–19 each show a bet button (10, 25, 50), click it,
        /// click spin and wait for the result, with the tutorial shadow off during the wait. Step
        /// 4's callbacks grant 100 money and show the gift, then hide it again.
        /// </summary>
        protected override List<Tutorial.AbstractTutorialStep> GetTutorialSteps()
        {
            return new List<Tutorial.AbstractTutorialStep>
            {
                _tutorialStepFactory.GetNewTextStep(1, null, null, null, posY: 3,_localizationController.GetText("Tutorial.Slots.1")),
                _tutorialStepFactory.GetNewTextStep(2, null, null, null, posY: 3,_localizationController.GetText("Tutorial.Slots.2")),
                _tutorialStepFactory.GetNewTextStep(3, null, null, null, posY: 3,_localizationController.GetText("Tutorial.Slots.3")),

                _tutorialStepFactory.GetNewTextStep(4, new List<GameObject> { _tutorialMoneyGift, _moneyView }, () =>
                {
                    _userWalletService.Money += 100;
                    _tutorialMoneyGift.SetActive(true);
                } , () =>
                {
                    _tutorialMoneyGift.SetActive(false);
                }, posY: 3,_localizationController.GetText("Tutorial.Slots.4")),
                
                _tutorialStepFactory.GetNewTextStep(5, new List<GameObject>{_bet10.gameObject}, null, null, posY: 3,_localizationController.GetText("Tutorial.Slots.5")),
                _tutorialStepFactory.GetNewClickButtonStep(6, null, null, () => _tutorialController.TutorialText.Hide(), 
                    _bet10, () => _bet10.transform.position + new Vector3(1, 1, 0), new Vector3(1, 1, 0)),
                _tutorialStepFactory.GetNewClickButtonStep(7, null, null, null, 
                    _spinButton, () => _spinButton.transform.position + Vector3.up * 0.5f, Vector3.up),
                _tutorialStepFactory.GetTutorialStep<Tutorial.TutorialSlotsWaitResultStep>(8, null, () => _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false), () => _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true)),
                 _tutorialStepFactory.GetNewTextStep(9, null, posY: 3, text: _localizationController.GetText("Tutorial.Slots.6")),
                _tutorialStepFactory.GetNewTextStep(10, null, posY: 3, text: _localizationController.GetText("Tutorial.Slots.7")),
                
                _tutorialStepFactory.GetNewTextStep(11, new List<GameObject>{_bet25.gameObject}, null, null,  posY: 3,text:_localizationController.GetText("Tutorial.Slots.8")),
                _tutorialStepFactory.GetNewClickButtonStep(12, null, null,() => _tutorialController.TutorialText.Hide(), 
                    _bet25, () => _bet25.transform.position + Vector3.up, Vector3.up),
                _tutorialStepFactory.GetNewClickButtonStep(13, null, null, null, 
                    _spinButton, () => _spinButton.transform.position + Vector3.up * 0.5f, Vector3.up),
                _tutorialStepFactory.GetTutorialStep<Tutorial.TutorialSlotsWaitResultStep>(14, null, () => _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false), () => _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true)),
                 _tutorialStepFactory.GetNewTextStep(15, null, posY: 3, text: _localizationController.GetText("Tutorial.Slots.9")),
                
                _tutorialStepFactory.GetNewTextStep(16, new List<GameObject>{_bet50.gameObject}, null, null, posY: 3,_localizationController.GetText("Tutorial.Slots.10")),
                _tutorialStepFactory.GetNewClickButtonStep(17, null, null,() => _tutorialController.TutorialText.Hide(), 
                    _bet50, () => _bet50.transform.position + Vector3.up, Vector3.up),
                _tutorialStepFactory.GetNewClickButtonStep(18, null, null, () => _tutorialForcedWin = true, 
                    _spinButton, () => _spinButton.transform.position + Vector3.up * 0.5f, Vector3.up),
                _tutorialStepFactory.GetTutorialStep<Tutorial.TutorialSlotsWaitResultStep>(19, null, () => _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false), () => _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true)),
                _tutorialStepFactory.GetNewTextStep(20, null, posY: 3, text: _localizationController.GetText("Tutorial.Slots.11")),
            };
        }

        /// <summary>
        /// Hides the back button so the player cannot leave during the tutorial.
        /// </summary>
        protected override void OnTutorialStart()
        {
            _backButton.SetActive(false);
        }

        /// <summary>
        /// Clearing IsTutorialMode makes later spins random again and re-enables the availability
        /// check and ads.
        /// </summary>
        protected override void OnTutorialEnd()
        {
            IsTutorialMode = false;
            _backButton.SetActive(true);
        }

        #endregion
    }
}
