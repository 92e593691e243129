/*
 * One karaoke lane. Notes report entering and leaving its trigger through TriggerIn and
 * TriggerOut, and the string keeps them in arrival order and shows its active button sprite while
 * any are inside. A tap clicks the oldest note inside. A tap on an empty string counts as a fail
 * unless DisableClickFail has opened a 0.5 second grace window, which Update counts down.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Karaoke
{
    public class KaraokeString : AbstractKaraokeClickableObject
    {
        private const float DisableClickFailTime = 0.5f;

        [Inject] private readonly KaraokeGameController _karaokeGameController;
        
        [Inject] private readonly KaraokeColorsDictionary _karaokeColorsDictionary;
        
        [SerializeField] private Transform _startWp;
        
        [SerializeField] private Transform _endWp;
    
        [SerializeField] private Transform _buttonObj;
        
        [SerializeField] private GameObject _inactiveButtonObj;
        
        [SerializeField] private GameObject _activeButtonObj;
    
        [SerializeField] private tk2dBaseSprite _inactiveButtonSprite;
        
        [SerializeField] private tk2dBaseSprite _activeButtonSprite;
        
        [SerializeField] private ParticleSystem _particles;

        private bool _isDisableClickFail => _disableClickFailTimer > 0;
        
        private float _disableClickFailTimer;

        private List<KaraokeNote> _karaokeNotes = new List<KaraokeNote>();
    
        public Transform StartWp => _startWp;
        
        public Transform EndWp => _endWp;

        public KaraokeColorData Color { get; private set; }
        
        /// <summary>
        /// Called by the controller with the lane index; that index picks the color data. The
        /// button is scaled on x and y while its z scale is kept.
        /// </summary>
        public void SetColorId(int colorId, float buttonScale)
        {
            Color = _karaokeColorsDictionary.GetColorData(colorId);
            
            _buttonObj.localScale = new Vector3(buttonScale, buttonScale, _buttonObj.localScale.z);
            
            _inactiveButtonSprite.color = Color.GetButtonColor(false);
            _activeButtonSprite.color = Color.GetButtonColor(true);
            
            RefreshState();
        }
        
        /// <summary>
        /// Duplicate entries are ignored, so each note appears in the list at most once.
        /// </summary>
        public void TriggerIn(KaraokeNote karaokeNote)
        {
            if (_karaokeNotes.Contains(karaokeNote))
                return;
            
            _karaokeNotes.Add(karaokeNote);
            RefreshState();
        }
    
        public void TriggerOut(KaraokeNote karaokeNote)
        {
            if (!_karaokeNotes.Contains(karaokeNote))
                return;
            
            _karaokeNotes.Remove(karaokeNote);
            RefreshState();
        }

        /// <summary>
        /// Switches between the inactive and active button objects, so exactly one of them is
        /// shown.
        /// </summary>
        private void RefreshState()
        {
            var isEmpty = _karaokeNotes.IsNullOrEmpty();
            
            _inactiveButtonObj.SetActive(isEmpty);
            _activeButtonObj.SetActive(!isEmpty);
        }

        /// <summary>
        /// Ignored outside the game state, so taps during countdown or end popups neither fail nor
        /// hit.
        /// </summary>
        public override void Click()
        {
            if (_karaokeGameController.CurrentGameState != MiniGameState.game)
                return;
            
            if (_karaokeNotes.IsNullOrEmpty())
            {
                // While the grace timer is above zero, an empty tap does nothing at all.
                if (!_isDisableClickFail)
                    _karaokeGameController.Fail();
                
                return;
            }

            // Index 0 is the note that entered first.
            _karaokeNotes[0].Click();
            ParticlesPlay();
        }

        public void ParticlesPlay()
        {
        }

        public void DisableClickFail()
        {
            _disableClickFailTimer = DisableClickFailTime;
        }

        private void Update()
        {
            // Counts the grace timer down by frame time and clamps it at zero; after 0.5 seconds
            // the property reads false again.
            if (_isDisableClickFail)
                _disableClickFailTimer = Mathf.Clamp(_disableClickFailTimer - Time.deltaTime, 0, float.MaxValue);
        }
    }
}
