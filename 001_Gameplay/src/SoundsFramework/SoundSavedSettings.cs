/*
 * Keeps the on/off flags of the sfx, music and voice groups in prefs-backed booleans that default
 * to on, and mirrors them onto the master mixer. Each setter stores its value, then rewrites all
 * three mixer parameters; Initialize does the same at startup.
 */
using UnityEngine;
using Zenject;

namespace SoundsFramework
{
    public class SoundSavedSettings : IInitializable
    {
        private const string SfxStatePrefsName = "IS_SFX_ENABLED";
        private const string MusicStatePrefsName = "IS_MUSIC_ENABLED";
        private const string VoiceStatePrefsName = "IS_VOICE_ENABLED";

        [Inject] private readonly SoundManager _soundManager = null;

        private readonly SerializedPrefsBool _soundsEnabledPrefs = new SerializedPrefsBool(SfxStatePrefsName, true);
        private readonly SerializedPrefsBool _musicEnabledPrefs = new SerializedPrefsBool(MusicStatePrefsName, true);
        private readonly SerializedPrefsBool _voiceEnabledPrefs = new SerializedPrefsBool(VoiceStatePrefsName, true);

        public bool SfxEnabled
        {
            get => _soundsEnabledPrefs.Value;
            set
            {
                _soundsEnabledPrefs.Value = value;
                RefreshMixer();
            }
        }

        public bool MusicEnabled
        {
            get => _musicEnabledPrefs.Value;
            set
            {
                _musicEnabledPrefs.Value = value;
                RefreshMixer();
            }
        }

        public bool VoiceEnabled
        {
            get => _voiceEnabledPrefs.Value;
            set
            {
                _voiceEnabledPrefs.Value = value;
                RefreshMixer();
            }
        }

        public void Initialize()
        {
            RefreshMixer();
        }

        private void RefreshMixer()
        {
            // MasterMixer is set in the manager's Awake. Until then the mixer is left unchanged,
            // and flags changed earlier reach it only on the next refresh.
            if (_soundManager.MasterMixer == null)
            {
                return;
            }

            // 0 dB leaves a group at its mixer level, while -80 dB is the mixer's floor and
            // silences it. The names must match parameters exposed on the mixer asset.
            _soundManager.MasterMixer.SetFloat("SfxVolume", SfxEnabled ? 0f : -80f);
            _soundManager.MasterMixer.SetFloat("MusicVolume", MusicEnabled ? 0f : -80f);
            _soundManager.MasterMixer.SetFloat("VoiceVolume", VoiceEnabled ? 0f : -80f);
        }
    }
}
