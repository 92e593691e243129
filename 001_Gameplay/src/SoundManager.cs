/*
 * Loads the sound config once in Awake and caches one audio clip per config entry. Sounds are
 * played by pooled player objects that receive the entry. When a level starts loading, the cache
 * is trimmed to the entries listed for that level, and it is filled again after loading ends. On a
 * language change, voice stops and every cached clip is reloaded from the new language path. Stop,
 * volume and group-state commands are raised as events, and each pooled object listens to them
 * only while it is playing. Group on/off flags live in the saved-settings object, which also
 * drives the mixer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using UnityEngine.Audio;
using Localization;
using SoundsFramework;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Every PlayMusic call uses this tag, so music can be stopped or faded by tag.
    /// </summary>
    public const string MusicTag = "music";

    public const string SoundsFolderPath = "Resources/Sounds";
    
    private const string SoundItemObjectPrefabPath = "Sounds/SoundItemPoolObject";
    private const string MasterMixerPath = "Sounds/MasterMixer";

    [Inject] private readonly DiContainer _diContainer = null;
    [Inject] private readonly ILocalizationController _localizationController = null;
    [Inject] private readonly LevelChanger _levelCanger = null;
    [Inject] private readonly SoundSavedSettings _savedSettings = null;

    /// <summary>
    /// Cache keyed by config-entry instance. LoadSound never stores an entry whose clip is missing,
    /// so it retries that entry on the next request.
    /// </summary>
    private Dictionary<SoundItem, AudioClip> _clipsData = new Dictionary<SoundItem, AudioClip>();
    /// <summary>
    /// Built in Awake through the container, with the prefab, the number 5 and this transform as
    /// constructor arguments.
    /// </summary>
    private GenericPool<SoundItemPoolObject> _soundItemPool;

    /// <summary>
    /// A list, not a dictionary: every lookup is a linear FirstOrDefault on SoundId, so with
    /// duplicate ids the first entry wins.
    /// </summary>
    protected List<SoundItem> _soundsDictionary = new List<SoundItem>();

    /// <summary>
    /// All events start with an empty handler, so StopAll and the other one-line raisers can invoke
    /// them without a null check when nothing is playing.
    /// </summary>
    public event Action OnStopAllSounds = () => { };
    public event Action<SoundGroup> OnStopSoundGroup = soundGroup => { };
    public event Action<SoundKeyType, string, float> OnStopSound = (soundKeyType, key, time) => { };
    public event Action<SoundGroup, bool> OnChangeSoundGroupState = (soundGroup, state) => { };
    public event Action<SoundKeyType, string, float, float> OnChangeSoundVolume = (soundKeyType, key, volume, time) => { };

    /// <summary>
    /// The setter stores the flag, which also rewrites the mixer. It then tells playing objects of
    /// that group to set their own volume factor to 1 or 0.
    /// </summary>
    private bool SoundsEnabled
    {
        get => _savedSettings.SfxEnabled;
        set
        {
            _savedSettings.SfxEnabled = value;
            OnChangeSoundGroupState?.Invoke(SoundGroup.Sfx, value);
        }
    }

    private bool MusicEnabled
    {
        get => _savedSettings.MusicEnabled;
        set
        {
            _savedSettings.MusicEnabled = value;
            OnChangeSoundGroupState?.Invoke(SoundGroup.Music, value);
        }
    }

    private bool VoiceEnabled
    {
        get => _savedSettings.VoiceEnabled;
        set
        {
            _savedSettings.VoiceEnabled = value;
            OnChangeSoundGroupState?.Invoke(SoundGroup.Voice, value);
        }
    }

    public AudioMixer MasterMixer { get; private set; }

    /// <summary>
    /// Subscriptions are paired with OnDisable, so a disabled manager ignores level and language
    /// changes.
    /// </summary>
    private void OnEnable()
    {
        _localizationController.OnLocalizationChange += LocalizationChangeHandler;
        _levelCanger.OnStartLoad += StartLoadHandler;
        _levelCanger.OnEndLoad += EndLoadHandler;
    }

    private void OnDisable()
    {
        _localizationController.OnLocalizationChange -= LocalizationChangeHandler;
        _levelCanger.OnStartLoad -= StartLoadHandler;
        _levelCanger.OnEndLoad -= EndLoadHandler;
    }

    private void Awake()
    {
        // LoadConfig returns an empty list when nothing loads, so lookups then find nothing
        // instead of throwing.
        _soundsDictionary = SoundConfigLoader.LoadConfig();
        _soundItemPool = _diContainer.Instantiate<GenericPool<SoundItemPoolObject>>(new object[]
        {
            Resources.Load(SoundItemObjectPrefabPath) as GameObject,
            5,
            transform
        });

        // MasterMixer stays null until this line runs, and SoundSavedSettings skips mixer updates
        // while it is null.
        MasterMixer = Resources.Load<AudioMixer>(MasterMixerPath);
    }

    /// <summary>
    /// Clip paths depend on the language, so voice in progress is stopped and every cached clip is
    /// reloaded for the new code.
    /// </summary>
    private void LocalizationChangeHandler(string languageCode)
    {
        StopSoundGroup(SoundGroup.Voice);
        RefreshSounds();
    }

    /// <summary>
    /// Releases every active sound not flagged DontDestroyOnLoad, then drops cached clips whose
    /// entries are not listed for the incoming level.
    /// </summary>
    private void StartLoadHandler(LevelId levelId)
    {
        _soundItemPool.GetAllActiveObjects()
            .Where(a => !a.DontDestroyOnLoad)
            .ToList()
            .ForEach(a => a.ReleaseObject());

        // Example: A lists [Menu] and B lists [Menu, Game]. Loading Game keeps only B in the
        // cache.
        List<SoundItem> nextSceneSounds =
            _soundsDictionary.Where(a => a.Scenes.Contains(levelId))
                .ToList();

        // The ToList copy is needed because the cache cannot be modified while it is being
        // enumerated.
        _clipsData
            .Where(a => !nextSceneSounds.Contains(a.Key))
            .ToList()
            .ForEach(a =>
            {
                _clipsData.Remove(a.Key);
            });
    }

    /// <summary>
    /// Preloads every entry listed for the loaded level. Entries cached during the start-load step
    /// are skipped by LoadSound.
    /// </summary>
    private void EndLoadHandler(LevelId levelId)
    {
        List<SoundItem> nextSceneSounds =
            _soundsDictionary.Where(a => a.Scenes.Contains(levelId))
                .ToList();

        nextSceneSounds.ForEach(LoadSound);
    }

    /// <summary>
    /// Returns without doing anything if the entry is already cached or its clip resource does not
    /// exist.
    /// </summary>
    private void LoadSound(SoundItem soundItem)
    {
        if (_clipsData.ContainsKey(soundItem))
        {
            return;
        }

        AudioClip clip = LoadAudioClip(soundItem);
        if (clip == null)
        {
            return;
        }

        _clipsData.Add(soundItem, clip);
    }

    /// <summary>
    /// Builds a new dictionary, since values cannot be replaced while enumerating. Unlike
    /// LoadSound, a clip missing in the new language is stored as null, so GetClip returns null for
    /// that entry until the cache entry is dropped.
    /// </summary>
    private void RefreshSounds()
    {
        Dictionary<SoundItem, AudioClip> newData = new Dictionary<SoundItem, AudioClip>();
        foreach (KeyValuePair<SoundItem, AudioClip> keyValuePair in _clipsData)
        {
            newData.Add(keyValuePair.Key, LoadAudioClip(keyValuePair.Key));
        }

        _clipsData = newData;
    }

    /// <summary>
    /// Returns null for an unknown id or a missing resource. Otherwise it loads the clip on demand
    /// and returns the cached one.
    /// </summary>
    public AudioClip GetClip(string key)
    {
        SoundItem soundItem = _soundsDictionary.FirstOrDefault(a => a.SoundId == key);
        if (soundItem == null)
        {
            return null;
        }
        
        LoadSound(soundItem);
        
        return _clipsData.TryGetValue(_soundsDictionary.FirstOrDefault(a => a.SoundId == key), out AudioClip clip) ? clip : null;
    }

    /// <summary>
    /// Returns the first active pooled object with this key. Objects that are fading out still
    /// count.
    /// </summary>
    private SoundItemPoolObject GetActiveSound(string key)
    {
        List<SoundItemPoolObject> allObjects = _soundItemPool.GetAllActiveObjects();
        if (allObjects.IsNullOrEmpty())
        {
            return null;
        }

        SoundItemPoolObject soundItem = allObjects.FirstOrDefault(a => a.SoundKey == key);
        return soundItem != null ? soundItem : null;
    }

    /// <summary>
    /// An empty key or unknown id returns silently, and the callback is never invoked. The pooled
    /// object reads the clip back through GetClip and releases itself when it gets null.
    /// </summary>
    public void PlaySound(string key, SoundGroup soundGroup, string tag, bool isLoop, bool dontDestroyOnLoad, Action callback)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        SoundItem soundItem = _soundsDictionary.FirstOrDefault(a => a.SoundId == key);
        if (soundItem == null)
        {
            return;
        }

        // Loading here is the same as the check inside LoadSound. A missing clip still reaches the
        // pool object, which then logs and releases.
        if (!_clipsData.ContainsKey(soundItem))
        {
            LoadSound(soundItem);
        }

        // The manager keeps no reference to the object after this; it returns to the pool through
        // ReleaseSound.
        SoundItemPoolObject obj = _soundItemPool.GetObjectFromPool();
        obj.Play(soundItem, soundGroup, tag, isLoop, dontDestroyOnLoad, callback);
    }

    public virtual void PlaySfx(string key, string tag = "", Action callback = null, bool isLoop = false, bool dontDestroyOnLoad = false)
    {
        PlaySound(key, SoundGroup.Sfx, tag, isLoop, dontDestroyOnLoad, callback);
    }

    /// <summary>
    /// Voice never loops and always ends with the scene.
    /// </summary>
    public virtual void PlayVoice(string key, string tag = "", Action callback = null)
    {
        PlaySound(key, SoundGroup.Voice, tag, false, false, callback);
    }

    /// <summary>
    /// Music always loops, so no end callback is scheduled for it.
    /// </summary>
    public virtual void PlayMusic(string key)
    {
        PlaySound(key, SoundGroup.Music, MusicTag, true, false, null);
    }

    /// <summary>
    /// These three only raise events. Stop-all and stop-group fade with zero time; StopSound's time
    /// defaults to 0, which also means immediate.
    /// </summary>
    public void StopAll() => OnStopAllSounds();

    public void StopSoundGroup(SoundGroup soundGroup) => OnStopSoundGroup(soundGroup);

    public void StopSound(SoundKeyType keyType, string key, float time = default) => OnStopSound(keyType, key, time);

    /// <summary>
    /// Flips the group's stored flag and returns the new value. A group outside the three cases
    /// changes nothing and reports true.
    /// </summary>
    public bool SwitchSoundGroupState(SoundGroup group)
    {
        switch (group)
        {
            case SoundGroup.Sfx:
                SoundsEnabled = !SoundsEnabled;
                return SoundsEnabled;
            case SoundGroup.Music:
                MusicEnabled = !MusicEnabled;
                return MusicEnabled;
            case SoundGroup.Voice:
                VoiceEnabled = !VoiceEnabled;
                return VoiceEnabled;
        }
        return true;
    }

    public void ChangeSoundVolume(SoundKeyType keyType, string key, float volume, float time) => OnChangeSoundVolume(keyType, key, volume, time);

    /// <summary>
    /// True only while a pooled object with this key is active, not merely when the clip is cached.
    /// </summary>
    public bool IsPlayed(string key) => GetActiveSound(key) != null;

    public bool IsPlayedTag(string tag)
    {
        List<SoundItemPoolObject> allObjects = _soundItemPool.GetAllActiveObjects();
        if (allObjects.IsNullOrEmpty())
        {
            return false;
        }

        SoundItemPoolObject soundItem = allObjects.FirstOrDefault(a => a.SoundTag == tag);
        return soundItem != null;
    }

    /// <summary>
    /// Returns 0 when no sound with this key is currently playing.
    /// </summary>
    public float GetClipLength(string key)
    {
        SoundItemPoolObject soundItem = GetActiveSound(key);
        return soundItem != null ? soundItem.ClipLength : 0f;
    }

    public bool GetSoundGroupState(SoundGroup group)
    {
        switch (group)
        {
            case SoundGroup.Sfx:
                return SoundsEnabled;
            case SoundGroup.Music:
                return MusicEnabled;
            case SoundGroup.Voice:
                return VoiceEnabled;
        }
        return true;
    }

    /// <summary>
    /// Loads through Resources on every call and does not touch the cache.
    /// </summary>
    public bool IsClipExists(string key)
    {
        SoundItem soundItem = _soundsDictionary.FirstOrDefault(a => a.SoundId == key);
        return soundItem != null && LoadAudioClip(soundItem) != null;
    }
    
    /// <summary>
    /// Objects the pool does not know are ignored. This keeps repeated ReleaseObject calls from
    /// double-releasing.
    /// </summary>
    public void ReleaseSound(SoundItemPoolObject soundItemObject)
    {
        if (!_soundItemPool.IsObjectExistInPool(soundItemObject))
        {
            return;
        }

        _soundItemPool.ReleaseObject(soundItemObject);
    }

    /// <summary>
    /// Swaps the "/ru/" path segment for the current language code. Example: "Sounds/ru/hello" with
    /// code "en" becomes "Sounds/en/hello". Paths without "/ru/" load unchanged.
    /// </summary>
    private AudioClip LoadAudioClip(SoundItem soundItem)
    {
        string path = soundItem.ClipResourcesPath.Replace("/ru/", string.Format("/{0}/", _localizationController.CurrentLanguageCode));
        return Resources.Load<AudioClip>(path);
    }
}
