/*
 * Turns the device back key into UI actions. Tick checks every frame for Escape being released,
 * and OnBackButtonPressed picks one action: nothing while a scene loads, otherwise close a popup,
 * otherwise click the back button, otherwise click the close-app button. The loading flag follows
 * the level changer's load-screen show and hide events, so Initialize must run before those fire.
 */
using System;
using UnityEngine;
using Zenject;

public class BackButtonController : IDisposable, IInitializable, ITickable
{
    [Inject] protected LevelChanger _levelChanger;
    [Inject] protected PopupManager _popupManager;
    /// <summary>
    /// Optional and bound by id; either may be null when the scene's installer did not assign it.
    /// </summary>
    [InjectOptional(Id = "BackButton")] protected tk2dUIItem _backButton;
    [InjectOptional(Id = "CloseAppButton")] protected tk2dUIItem _closeAppButton;

    protected bool _isSceneLoading;

    public virtual void Initialize()
    {
        _levelChanger.OnLoadScreenShow += OnStartLoadScene;
        _levelChanger.OnLoadScreenHide += OnEndLoadScene;
    }

    public virtual void Dispose()
    {
        _levelChanger.OnLoadScreenShow -= OnStartLoadScene;
        _levelChanger.OnLoadScreenHide -= OnEndLoadScene;
    }

    public void Tick()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnBackButtonPressed();
        }
    }

    private void OnStartLoadScene()
    {
        _isSceneLoading = true;
    }

    private void OnEndLoadScene()
    {
        _isSceneLoading = false;
    }

    /// <summary>
    /// Only the first applicable action runs, because each branch returns.
    /// </summary>
    protected virtual void OnBackButtonPressed()
    {
        if (_isSceneLoading)
        {
            return;
        }

        if (_popupManager.IsAnyPopupsOpened)
        {
            _popupManager.ClosePopup();
            return;
        }

        if (_backButton != null)
        {
            _backButton.SimulateClick();
            return;
        }

        if (_closeAppButton != null)
        {
            _closeAppButton.SimulateClick();
        }
    }
}
