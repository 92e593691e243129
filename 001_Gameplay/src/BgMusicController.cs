/*
 * Starts background music in Start from a serialized track list. A single track plays as music.
 * With several tracks, StartMusic passes itself as the sound manager's callback, so each time it
 * is invoked a new random track plays that is not the one just played.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class BgMusicController : MonoBehaviour
{
    private const string MusicTag = "music";

    [Inject]
    private readonly SoundManager _soundManager;
    [SerializeField]
    private List<string> _musicList;
    [SerializeField]
    private float _customVolume = 1.0f;
    private string _last;

    private void Start()
    {
        StartMusic();
    }

    private void StartMusic()
    {
        // A null or empty list leaves the scene silent.
        if (_musicList.IsNullOrEmpty())
        {
            return;
        }
        if (_musicList.Count == 1)
        {
            _soundManager.PlayMusic(_musicList[0]);
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, MusicTag, _customVolume, 0f);
        }
        else
        {
            // Drops the last played name before picking. For example, with A, B and C where A just
            // played, only B or C can follow. On the first call _last is null, so any entry can be
            // chosen.
            _last = _musicList.FindAll(a => a != _last).GetRandomItem();
            _soundManager.PlaySound(_last, SoundGroup.Music, MusicTag, false, false, StartMusic);
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, MusicTag, _customVolume, 0f);
        }
    }
}
