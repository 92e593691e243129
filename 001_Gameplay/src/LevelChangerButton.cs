/*
 * A button that loads the level set in the inspector through the shared LevelChanger, with or
 * without the load screen. LoadLevel is virtual, so a subclass can change what a click does.
 */
using UnityEngine;
using Zenject;

public class LevelChangerButton : AbstractButton
{
    [Inject]
    private readonly LevelChanger _levelCanger;

    [SerializeField]
    private LevelId _levelId;

    [SerializeField]
    private bool _withLoadScreen = true;

    public LevelId LevelId => _levelId;

    protected override void ButtonAction() =>
        LoadLevel();

    protected virtual void LoadLevel() =>
        _levelCanger.StartLoadLevel(_levelId, _withLoadScreen);
}
