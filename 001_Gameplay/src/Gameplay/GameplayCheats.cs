/*
 * Provides a developer cheat layer that is active only while the cheats service allows it. Each
 * frame, keypad shortcuts raise or lower energy, health, happiness and money through the wallet
 * service. An IMGUI panel, drawn only when _isAvailable is set and no screen is open, offers max
 * buttons, a money button and earned-money readouts. The panel toggles between a small "+" button
 * and an expanded view with a "-" button at the same corner.
 */
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
    public class GameplayCheats : MonoBehaviour
    {
        [Inject]
        private readonly CheatsService _cheatsService;
        [Inject]
        private readonly User _user;
        [Inject]
        private readonly UserPersonalityService _userPersonalityService;
        [Inject]
        private readonly UserWalletService _userWalletService;
        [Inject]
        private readonly GameplaySceneController _sceneController;

        [SerializeField]
        private GameObject _shopGoodsView;
        
        /// <summary>
        /// Collapsed or expanded state of the IMGUI panel.
        /// </summary>
        private bool _isCheatsShowed;
        /// <summary>
        /// Flipped by SwitchState, which also shows or hides the goods view; OnGUI draws nothing
        /// while it is false.
        /// </summary>
        private bool _isAvailable;

        private void SwitchState()
        {
            _isAvailable = !_isAvailable;
            _shopGoodsView.SetActive(_isAvailable);
        }

        private void Update()
        {
            if (!_cheatsService.IsCheatsAvailable)
            {
                return;
            }

            // Without Left Shift, keypad 4, 1 and 2 add 10 energy, health and happiness; the same
            // keys with Shift held subtract 10.
            if (!Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Keypad4))
            {
                _userWalletService.Energy += 10;
            }

            if (!Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Keypad1))
            {
                _userWalletService.Health += 10;
            }

            if (!Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Keypad2))
            {
                _userWalletService.Happiness += 10;
            }

            // Keypad 5 gives +1000 on its own, +10000 with Left Alt and -1000 with Shift; Shift
            // plus Alt with keypad 5 matches none of the branches.
            if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Keypad5))
            {
                _userWalletService.Money += 1000;
            }

            if (!Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Keypad5))
            {
                _userWalletService.Money += 10000;
            }

            if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Keypad4))
            {
                _userWalletService.Energy -= 10;
            }

            if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Keypad1))
            {
                _userWalletService.Health -= 10;
            }

            if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Keypad2))
            {
                _userWalletService.Happiness -= 10;
            }

            if (Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Keypad5))
            {
                _userWalletService.Money -= 1000;
            }

            // Keypad 9 fills all three stats to their maximums whatever modifier keys are held.
            if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                _userWalletService.Energy = _userWalletService.EnergyMaxValue;
                _userWalletService.Health = _userWalletService.HealthMaxValue;
                _userWalletService.Happiness = _userWalletService.HappinessMaxValue;
            }
        }

        private void OnGUI()
        {
            if (!_isAvailable || !_cheatsService.IsCheatsAvailable || _sceneController.IsAnyScreenOpened)
            {
                return;
            }
            
            // Font size scales with screen height: at 1080 pixels, 1080 × 0.02 = 21.6, which
            // rounds to 22.
            var fontSize = Mathf.RoundToInt(UnityEngine.Screen.height * 0.02f);
            var labelStyle = new GUIStyle(GUI.skin.label)
            {
                fontSize = fontSize
            };
            var buttonStyle = new GUIStyle(GUI.skin.button)
            {
                fontSize = fontSize
            };

            // The panel's corner sits at 4% of screen width and 22% of screen height; the toggle
            // button is a square whose sides are both 7% of screen width.
            var pos = new Vector2(UnityEngine.Screen.width * 0.04f, UnityEngine.Screen.height * 0.22f);
            if (!_isCheatsShowed)
            {
                if (GUI.Button(new Rect(pos.x, pos.y, UnityEngine.Screen.width * 0.07f, UnityEngine.Screen.width * 0.07f), "+", buttonStyle))
                {
                    _isCheatsShowed = true;
                }
                return;
            }

            // Rows inside the panel are placed by fractions of its 40% × 40% screen size, with
            // thin boxes drawn as separators.
            var size = new Vector2(UnityEngine.Screen.width * 0.4f, UnityEngine.Screen.height * 0.4f);
            GUI.Box(new Rect(pos.x, pos.y, size.x, size.y), string.Empty);

            //darkLine
            GUI.Box(new Rect(pos.x, pos.y + (size.y * 0.26f), size.x, size.y * 0.01f), string.Empty);

            GUI.Label(new Rect(pos.x + (size.x * 0.1f), pos.y + (size.y * 0.28f), size.x * 0.4f, size.y * 0.07f), "Health", labelStyle);
            if (GUI.Button(new Rect(pos.x + (size.x * 0.6f), pos.y + (size.y * 0.36f), size.x * 0.3f, size.y * 0.07f), "MAX", buttonStyle))
            {
                _userWalletService.Health = _userWalletService.HealthMaxValue;
            }

            //darkLine
            GUI.Box(new Rect(pos.x, pos.y + (size.y * 0.44f), size.x, size.y * 0.01f), string.Empty);

            GUI.Label(new Rect(pos.x + (size.x * 0.1f), pos.y + (size.y * 0.46f), size.x * 0.4f, size.y * 0.07f), "Happiness", labelStyle);
            if (GUI.Button(new Rect(pos.x + (size.x * 0.6f), pos.y + (size.y * 0.54f), size.x * 0.3f, size.y * 0.07f), "MAX", buttonStyle))
            {
                _userWalletService.Happiness = _userWalletService.HappinessMaxValue;
            }

            //darkLine
            GUI.Box(new Rect(pos.x, pos.y + (size.y * 0.62f), size.x, size.y * 0.01f), string.Empty);

            GUI.Label(new Rect(pos.x + (size.x * 0.1f), pos.y + (size.y * 0.64f), size.x * 0.4f, size.y * 0.07f), "Money", labelStyle);
            // Adds 1001, unlike the 1000 steps of the keyboard shortcut.
            if (GUI.Button(new Rect(pos.x + (size.x * 0.6f), pos.y + (size.y * 0.74f), size.x * 0.3f, size.y * 0.07f), "+1001", buttonStyle))
            {
                _userWalletService.Money += 1001;
            }

            // Both figures are read from the user's wallet data rather than from the wallet
            // service.
            GUI.Label(new Rect(pos.x + (size.x * 0.1f), pos.y + (size.y * 0.82f), size.x * 0.8f, size.y * 0.07f), $"Earned: {_user.Wallet.MoneyEarned}", labelStyle);
            GUI.Label(new Rect(pos.x + (size.x * 0.1f), pos.y + (size.y * 0.9f), size.x * 0.8f, size.y * 0.07f), $"By cheats: {_user.Wallet.MoneyByCheats}", labelStyle);

            // Collapses the panel back to the "+" button from the next GUI pass on.
            if (GUI.Button(new Rect(pos.x, pos.y, UnityEngine.Screen.width * 0.07f, UnityEngine.Screen.width * 0.07f), "-", buttonStyle))
            {
                _isCheatsShowed = false;
                return;
            }
        }
    }
}
