// Stand-in for Unity audio (AudioSource, AudioClip, AudioListener, UnityEngine.Audio.AudioMixer): no sound is made; playback state and position follow the engine's clock.
// A source prints "[Audio] play|stop|volume <clip> (<group>) <volume>" as it starts, stops or changes the volume of a clip; a mixer prints its volumes set.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    // A clip without sample data: its length is 0 unless the loader gives one.
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;
        private float _volume = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public float volume
        {
            get => _volume;
            set
            {
                var old = _volume;
                _volume = Mathf.Clamp01(value);
                if (isPlaying && old != _volume)
                    Log("volume");
            }
        }

        // Playing from Play() until Stop(), or until the clip's length has run out when not looping.
        public bool isPlaying => _playing && clip != null && (loop || Time.unscaledTime - _startTime < clip.length);

        public void Play()
        {
            _playing = clip != null;
            _startTime = Time.unscaledTime;
            if (_playing)
                Log("play");
        }

        public void Stop()
        {
            if (isPlaying)
                Log("stop");
            _playing = false;
        }

        private void Log(string what) =>
            System.Console.WriteLine("[Audio] " + what + " " + clip.name + " (" + outputAudioMixerGroup?.name + ") " + _volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public string path { get; internal set; }
    }

    // A mixer with a "Master" group and one child group per name given; exposed parameters are kept by name.
    public class AudioMixer : Object
    {
        private readonly List<AudioMixerGroup> _groups = new List<AudioMixerGroup>();
        private readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public AudioMixer(params string[] groupNames)
        {
            AddGroup("Master", "Master");
            foreach (string groupName in groupNames) AddGroup(groupName, "Master/" + groupName);
        }

        private void AddGroup(string groupName, string path) => _groups.Add(new AudioMixerGroup { name = groupName, path = path, audioMixer = this });

        // Groups whose path from the master group contains subPath.
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => _groups.Where(g => g.path.Contains(subPath)).ToArray();

        public bool SetFloat(string name, float value)
        {
            _parameters[name] = value;
            System.Console.WriteLine("[Audio] mixer " + name + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }

        public bool GetFloat(string name, out float value) => _parameters.TryGetValue(name, out value);
    }
}
