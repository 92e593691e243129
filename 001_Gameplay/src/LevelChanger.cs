/*
 * Loads scenes by LevelId, optionally behind a load screen, and reports the start and end of each
 * load through events. A flag set when loading starts and cleared in the sceneLoaded handler makes
 * further requests return early until the scene arrives. Scene names must match LevelId member
 * names, because CurrentLevel parses the active scene's name.
 */
using System;
using UnityEngine.SceneManagement;
using Zenject;

public class LevelChanger
{
    [Inject]
    private readonly LoadscreenManager _loadscreen;

    protected bool IsLoadingStarted;

    public event Action<LevelId> OnStartLoad = (LevelId levelId) => { };
    public event Action<LevelId> OnEndLoad = (LevelId levelId) => { };
    public event Action OnLoadScreenHide = () => { };
    public event Action OnLoadScreenShow = () => { };

    public LevelChanger() =>
        SceneManager.sceneLoaded += OnLevelLoaded;

    /// <summary>
    /// Enum.Parse throws if the active scene's name is not a LevelId member.
    /// </summary>
    public LevelId CurrentLevel =>
        (LevelId)Enum.Parse(typeof(LevelId), SceneManager.GetActiveScene().name);

    public LevelId PreviousScene { get; private set; }

    protected virtual void OnLevelLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        // Cleared before the load screen starts hiding, so a new load can be requested as soon as
        // the scene is in.
        IsLoadingStarted = false;

        if (_loadscreen.IsLoadScreenShowed)
            _loadscreen.Hide(() => OnLoadScreenHide());

        OnEndLoad(CurrentLevel);
    }

    public virtual void StartLoadLevel(LevelId level, bool withLoadScreen)
    {
        if (IsLoadingStarted)
            return;

        IsLoadingStarted = true;

        if (withLoadScreen)
        {
            OnLoadScreenShow();

            _loadscreen.Show(level, () => LoadLevel(level));
        }
        else
            LoadLevel(level);
    }

    protected virtual void LoadLevel(LevelId levelId)
    {
        PreviousScene = CurrentLevel;

        OnStartLoad(levelId);

        SceneManager.LoadScene(levelId.ToString());
    }
}
