/*
 * When shown, this birthday popup fills the age label from the personality service, plays the
 * birthday sound and starts the particles.
 */
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
    public class HappyBirthdayPopup: PopupScreenWindow
    {
        [Inject]
        private readonly UserPersonalityService _userPersonalityService;

        [Inject]
        private readonly SoundManager _soundManager;
        
        [SerializeField]
        private TextMeshPro _ageLabel;
        
        [SerializeField]
        private ParticleSystem _particleSystem;
        
        protected override void OnShow(System.Action callback)
        {
            // The particles start inside the wrapped callback, after the caller's callback has
            // run, while the label and sound are set right after the show starts.
            base.OnShow(() =>
            {
                callback?.Invoke();
                _particleSystem.Play();
            });
            _ageLabel.text = _userPersonalityService.Age.ToString();
            _soundManager.PlaySfx("s_happyBirthday", string.Empty);
        }
    }
}
