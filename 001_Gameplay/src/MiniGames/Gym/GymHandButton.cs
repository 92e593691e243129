/*
 * A tappable hand button in the gym mini-game. The scene controller turns on one button at a time.
 * Only while it is active does the button read the controller's timer progress each frame and push
 * it into its progress bar and three sprite groups, each tinted by its own color ramp. Presses
 * reach the controller only in the game state, and particles play when the controller accepts the
 * press as correct.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Gym
{
    public class GymHandButton : AbstractButton
    {
        [Inject] private readonly GymSceneController _sceneController;
        
        [SerializeField] private GameObject _activatedObj;
        [SerializeField] private GameObject _deactivatedObj;
        [SerializeField] private tk2dUIProgressBar _progressBar;
        [SerializeField] private ParticleSystem _particles;
        
        [SerializeField] private List<tk2dBaseSprite> _mainColorSprites = new List<tk2dBaseSprite>();
        [SerializeField] private List<tk2dBaseSprite> _secondColorSprites = new List<tk2dBaseSprite>();
        [SerializeField] private List<tk2dBaseSprite> _thirdColorSprites = new List<tk2dBaseSprite>();
        
        /// <summary>
        /// Each sprite group has its own ramp, and all three are driven by the same progress value.
        /// </summary>
        private readonly GymButtonColor _mainColors = new GymButtonColor(new Color(0.6f, 0.76f, 0f), new Color(1f, 0.7f, 0f), new Color(1f, 0.11f, 0.11f));
        private readonly GymButtonColor _secondColors = new GymButtonColor(new Color(0.85f, 1f, 0.1f), new Color(0.99f, 0.93f, 0.13f), new Color(1f, 0.88f, 0.27f));
        private readonly GymButtonColor _thirdColors = new GymButtonColor(new Color(0.98f, 1f, 0.38f), new Color(0.99f, 0.93f, 0.13f), new Color(1f, 0.88f, 0.27f));

        /// <summary>
        /// Set only by Activate and Deactivate. It gates the per-frame progress update.
        /// </summary>
        private bool _isActive;

        public void Activate()
        {
            _activatedObj.SetActive(true);
            _deactivatedObj.SetActive(false);
            _isActive = true;
        }

        public void Deactivate()
        {
            _activatedObj.SetActive(false);
            _deactivatedObj.SetActive(true);
            _isActive = false;
        }

        protected override void ButtonPressed()
        {
            // Presses during the start, win or lose states are ignored, so they count as neither a
            // success nor a fail.
            if (_sceneController.CurrentGameState != MiniGameState.game)
            {
                return;
            }
            
            // The controller scores the press and moves on to the next button. True means this was
            // the lit button.
            if (_sceneController.ClickHandButton(this))
            {
                _particles.Play();
            }
        }

        private void Update()
        {
            if (!_isActive)
            {
                return;
            }
            
            UpdateProgressBar();
        }

        private void UpdateProgressBar()
        {
            // Progress falls from 1 toward 0 as the countdown runs, so each ramp moves from its
            // green end through orange toward red.
            var progress = _sceneController.TimerProgress;
            _progressBar.Value = progress;
            
            _mainColorSprites.ForEach(a => a.color = _mainColors.GetColor(progress));
            _secondColorSprites.ForEach(a => a.color = _secondColors.GetColor(progress));
            _thirdColorSprites.ForEach(a => a.color = _thirdColors.GetColor(progress));
        }
    }
}
