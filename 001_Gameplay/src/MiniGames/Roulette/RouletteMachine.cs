/*
 * Reads an upward swipe on the wheel screen and turns it into a spin. Spin deducts the table's
 * total bet, then starts the ball and barrel. Once the ball reports a number, that number becomes
 * a RouletteCell, which is broadcast at once through OnSpinResult. After a 2 s delay the result is
 * shown, and 3 s later RouletteGameController.EndSpin is called. The _spined flag controls when
 * input is read: StartSpin clears it, and a triggered spin or BackFromSpin sets it again.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
    public class RouletteMachine : MonoBehaviour
    {
        [Inject] private readonly UserData.UserWalletService _userWalletService;
        [Inject] private readonly RouletteGameController _gameController;
        [Inject] private readonly RouletteTable _table;
        [Inject] private readonly RouletteCellDictionary _cellDictionary;
        [Inject] private readonly SoundManager _soundManager;

        [SerializeField] private GameObject _resultObj;
        [SerializeField] private GameObject _swypeToStartObj;
        [SerializeField] private tk2dBaseSprite _resultBg;
        [SerializeField] private TextMeshPro _resultLabel;
        [SerializeField] private RouletteBall _rouletteBall;
        [SerializeField] private RouletteBarrel _rouletteBarrel;
        [SerializeField] private RouletteSpinUI _rouletteSpinUi;
        [SerializeField] private GameObject _backButton;
   
        
        /// <summary>
        /// Both events start with an empty delegate, so they can be raised without a null check.
        /// </summary>
        public event Action OnStartSpin = delegate { };
        public event Action<RouletteCell> OnSpinResult = delegate { };

        private float _touchStartPos;
        private bool _touched;
        /// <summary>
        /// Starts as true, so swipes are ignored until the controller calls StartSpin.
        /// </summary>
        private bool _spined = true;


        [HideInInspector] public bool SpinEnabled = true;

        public void StartSpin()
        {
            _spined = false;
            _resultObj.SetActive(false);
            _swypeToStartObj.SetActive(true);
            _backButton.SetActive(true);
            _rouletteSpinUi.Reset();
            _rouletteSpinUi.Refresh();
        }

        public void BackFromSpin()
        {
            _spined = true;
        }

        private void Update()
        {
            InputMethod();
        }

        /// <summary>
        /// In the tutorial, the first frame with any touch becomes the swipe's start point, and the
        /// start is reset once the touch ends. In normal play, only a touch in its Began phase sets
        /// the start point.
        /// </summary>
        private void InputMethod()
        {
            if (!SpinEnabled || _spined == true)
                return;

            float touchPos = 0;

            if (_gameController.IsTutorialMode)
            {
                if (Input.touchCount > 0)
                {
                    var touch = Input.touches[0];
                    touchPos = touch.position.y;

                    if (!_touched)
                    {
                        _touched = true;
                        _touchStartPos = touchPos;
                    }

                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                        _touched = false;

                    CheckStartSpin(touchPos);
                }
            }
            else
            {
                if (Input.touchCount > 0)
                {
                    var touch = Input.touches[0];
                    touchPos = touch.position.y;

                    if (touch.phase == TouchPhase.Began)
                        _touchStartPos = touchPos;

                    CheckStartSpin(touchPos);
                }
            }
        }

        private void CheckStartSpin(float touchPos)
        {
            // Screen y grows upward, so this fires on an upward drag of at least 10% of the screen
            // height. Example: on a 1920 px screen, a drag from 500 to 700 gives -200 / 1920 ≈
            // -0.104, which triggers a spin.
            if ((_touchStartPos - touchPos) / Screen.height <= -0.1f)
            {
                _spined = true;
                Spin();
            }
        }

        private void Spin()
        {
            OnStartSpin();

            _userWalletService.Money -= _table.GetTotalBet();
            _backButton.SetActive(false);
            _swypeToStartObj.SetActive(false);
            // This subscription is one-shot, because SpinResultHandler removes it before doing
            // anything else. A later spin therefore starts with exactly one handler attached.
            _rouletteBall.OnSpinResult += SpinResultHandler;
            _rouletteBall.Spin();
            _rouletteBarrel.Spin();
        }

        private void SpinResultHandler(int result)
        {
            _rouletteBall.OnSpinResult -= SpinResultHandler;

            RouletteCell cell = _cellDictionary.GetCell(result);

            StartCoroutine(EndSpinCoroutine(cell));
            // The controller pays out at once, while the result panel only appears after
            // EndSpinCoroutine's first two-second wait.
            OnSpinResult(cell);
        }

        private IEnumerator EndSpinCoroutine(RouletteCell cell)
        {
            yield return new WaitForSeconds(2f);
            _resultBg.color = _cellDictionary.GetCellColor(cell.Color);
            // A cell value of -1 is displayed as "00".
            _resultLabel.text = cell.Value == -1 ? "00" : cell.Value.ToString();
            _soundManager.StopSound(SoundKeyType.key, "s_roulette_spin", 2f);

            yield return new WaitForSeconds(3f);
            _gameController.EndSpin();
        }
    }
}
