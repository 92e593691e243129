/*
 * A note that moves along a karaoke string at the controller's note speed, becomes active while
 * inside a trigger collider, and reports a single result when it ends. A click while it is active
 * plays the string's particles and reports success. A click while inactive, leaving the trigger,
 * or reaching the end point reports failure. Every ending goes through ReleaseNote, which turns
 * off the collider, stops the tweens and shrinks the note before calling NoteResult. In the
 * tutorial, entering the trigger raises a static event that pauses the movement of each enabled
 * note until TutorialResume is called.
 */
using System;
using DG.Tweening;
using Tutorial;
using UnityEngine;
using Zenject;

namespace MiniGames.Karaoke
{
    public class KaraokeNote : AbstractKaraokeClickableObject
    {
        [Inject] private readonly TutorialController _tutorialController;
        [Inject] private readonly KaraokeColorsDictionary _karaokeColorsDictionary;
        
        [Inject(Id = "GameCamera")]
        private readonly Camera _gameCamera;
        
        [SerializeField] private Collider _collider;
        [SerializeField] private tk2dBaseSprite _signSprite;
        [SerializeField] private tk2dBaseSprite _cardSprite;
        [SerializeField] private tk2dBaseSprite _cardBorderSprite;

        private bool _isActive;
        
        private KaraokeString _karaokeString;

        /// <summary>
        /// These events are static, so all notes share them. The empty-lambda defaults let them be
        /// invoked without a null check.
        /// </summary>
        public static event Action OnTutorialNoteActivate = () => { };
        public static event Action OnTutorialNoteClick = () => { };
        private Tween _movementTween;

        private void RefreshNoteColor(bool isActive)
        {
            var color = _karaokeString.Color.GetNoteColor(isActive);
            _signSprite.color = color.SignColor;
            _cardSprite.color = color.CardColor;
            _cardBorderSprite.color = color.CardBorderColor;
        }

        public void StartMove(KaraokeString karaokeString)
        {
            _collider.enabled = true;
            
            _karaokeString = karaokeString;
            // Integer Random.Range excludes its upper bound, so the sprite is one of musicSign1 to
            // musicSign6.
            _signSprite.SetSprite($"musicSign{UnityEngine.Random.Range(1, 7)}");
            RefreshNoteColor(false);
            // The note starts at zero scale and grows to full size over 0.1 s at the start point.
            transform.localScale = Vector3.zero;
            transform.position = karaokeString.StartWp.position;
            transform.DOScale(Vector3.one, .1f);
            
            // SetSpeedBased makes the duration argument a speed in units per second, so the travel
            // time depends on the path length. Reaching the end point without being clicked counts
            // as a miss.
            _movementTween = transform.DOMove(karaokeString.EndWp.position, _gameController.NoteSpeed).SetEase(Ease.Linear)
                .SetSpeedBased()
                .OnComplete(() => ReleaseNote(false));
        }

        public override void Click()
        {
            if (_gameController.IsTutorialMode)
            {
                OnTutorialNoteClick();
            }
            if (_isActive)
            {
                _karaokeString.ParticlesPlay();
            }
            
            // The result is the active flag at the moment of the click: inside the trigger it is a
            // hit, outside it is a miss.
            ReleaseNote(_isActive);
            _karaokeString.TriggerOut(this);
        }

        public void Loose()
        {
            // Only kills the tweens: the note stays where it is and reports no result.
            transform.DOKill();
        }
        
        private void ReleaseNote(bool result)
        {
            _collider.enabled = false;
            // Killing the tweens first stops the movement, so its OnComplete cannot report a
            // second result.
            transform.DOKill();
            // NoteResult is called only after the 0.1 s shrink has finished.
            transform.DOScale(Vector3.zero, .1f).OnComplete(() => _gameController.NoteResult(this, result));
        }

        private void OnTriggerEnter(Collider other)
        {
            // During the tutorial, this note and its string become clickable, and every subscribed
            // note pauses.
            if (_gameController.IsTutorialMode)
            {
                IsTutorialClickable = true;
                _karaokeString.IsTutorialClickable = true;
                OnTutorialNoteActivate();
            }
            
            _isActive = true;
            RefreshNoteColor(true);
            _karaokeString.TriggerIn(this);
        }

        private void OnTriggerExit(Collider other)
        {
            // Leaving the trigger without a click is a miss.
            _isActive = false;
            _karaokeString.TriggerOut(this);
            RefreshNoteColor(false);
            ReleaseNote(false);
            _karaokeString.DisableClickFail();
        }

        private void Update()
        {
            // Turns the note toward the game camera every frame.
            transform.LookAt(_gameCamera.transform.position, Vector3.up);
        }

        private void OnEnable()
        {
            // The subscription follows the enabled state, so disabled notes do not react to the
            // tutorial pause.
            OnTutorialNoteActivate += TutorialNoteActivateHandler;
        }
        
        private void OnDisable()
        {
            OnTutorialNoteActivate -= TutorialNoteActivateHandler;
        }

        private void TutorialNoteActivateHandler()
        {
            // A note that has not started moving has no tween to pause.
            if (_movementTween == null)
            {
                return;
            }
            _movementTween.Pause();
        }

        public void TutorialResume()
        {
            if (_movementTween == null)
            {
                return;
            }
            _movementTween.Play();
        }
    }
}
