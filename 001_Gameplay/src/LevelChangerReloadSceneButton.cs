/*
 * A button that reloads the current scene through LevelChanger, which ignores the click while a
 * load is already under way.
 */
using UnityEngine;
using Zenject;

public class LevelChangerReloadSceneButton : AbstractButton
{
    [Inject]
    private readonly LevelChanger _levelCanger;

    [SerializeField]
    private bool _withLoadScreen = true;

    protected override void ButtonAction() =>
        _levelCanger.StartLoadLevel(_levelCanger.CurrentLevel, _withLoadScreen);
}
