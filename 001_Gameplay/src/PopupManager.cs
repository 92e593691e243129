/*
 * Keeps a stack of popup screens; the last entry is the one on top. Opening a popup first hides
 * the current top, which is deactivated but kept on the stack. Closing destroys the top and shows
 * the one below it again. Each step turns PopupCamera input off while it animates and back on in
 * the screen's callback. Once the stack is empty, the manager turns off the camera, dummy and
 * blocker and restores the music volume. A level load destroys every popup and resets the camera.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

#endregion

public class PopupManager
    : MonoBehaviour
{
    public const string OnPopupAgreeCallback = "OnPopupAgreeCallback";
    public const string OnPopupDisagreeCallback = "OnPopupDisagreeCallback";

    #region Inject

    [Inject]
    protected readonly LevelChanger _levelCanger;

    [InjectOptional]
    protected readonly SoundManager _soundManager;

    #endregion

    #region Events

    public event Action<PopupId> OnPopupShow;

    public event Action<PopupId> OnPopupHide;

    public event Action<PopupId> OnPopupClose;

    #endregion

    #region Serialize Fields

    [SerializeField]
    private PopupCamera _popupCamera;

    #endregion

    #region Fields

    /// <summary>
    /// Stays null until the factory's Initialize calls RegisterFactory. Until then ShowPopup does
    /// nothing.
    /// </summary>
    protected PopupFactory _popupFactory;

    /// <summary>
    /// Base local z for stacked popups. Each later stack index is 5 units lower: with 80, index 0
    /// sits at z 80 and index 1 at z 75.
    /// </summary>
    [SerializeField]
    protected float popupsOffset = 80f;

    /// <summary>
    /// ShowPopup hides the previous top before pushing a new one, so normally only the last entry
    /// is shown. Entries below it are inactive.
    /// </summary>
    protected List<AbstractPopupScreen> _popupsStack = new();

    #endregion

    #region Properties

    public PopupCamera PopupCamera => _popupCamera;

    public bool IsAnyPopupsOpened => _popupsStack.Any();

    /// <summary>
    /// When the stack is null or empty this returns PopupId.NotEnoughEnergy, not a "none" value.
    /// </summary>
    public PopupId LastPopupId =>
        !_popupsStack.IsNullOrEmpty() ?
            _popupsStack.Last().PopupData.PopupId :
            PopupId.NotEnoughEnergy;

    #endregion

    #region Unity Lifecycle

    /// <summary>
    /// The camera starts disabled, so nothing renders or blocks until a popup is shown.
    /// </summary>
    protected virtual void OnEnable()
    {
        _levelCanger.OnStartLoad += StartLoad;
        PopupCamera.CameraEnabled = false;
    }

    protected virtual void OnDisable()
    {
        _levelCanger.OnStartLoad -= StartLoad;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Runs when a level starts loading. It destroys every stacked popup without hide animations
    /// and resets all camera flags to the no-popup state. This includes turning input back on,
    /// which an interrupted transition may have left off.
    /// </summary>
    protected virtual void StartLoad(LevelId levelId)
    {
        _popupsStack.ForEach(screen =>
        {
            if (screen != null && screen.gameObject != null)
            {
                Destroy(screen.gameObject);
            }
        });

        _popupsStack.Clear();

        PopupCamera.HideDummy();
        PopupCamera.BlockColliderEnabled = false;
        PopupCamera.InputEnabled = true;
        PopupCamera.CameraEnabled = false;
    }

    /// <summary>
    /// When the current top is shown, it is hidden first and this method runs again from the hide
    /// callback. The top is no longer shown by then, so the second call takes the create branch.
    /// The music volume call runs on both branches, so it runs twice on that path.
    /// </summary>
    public virtual void ShowPopup(PopupId popupId, Action callback = null, params object[] args)
    {
        if (_popupFactory is null)
        {
            return;
        }

        if (IsAnyPopupsOpened && _popupsStack.Last().IsShown)
        {
            HidePopup(() => { ShowPopup(popupId, callback, args); });
        }
        else
        {
            var popupData = _popupFactory.GetPopupData(popupId);
            if (popupData is null)
            {
                return;
            }

            var popup = _popupFactory.Create(popupData, args);
            _popupsStack.Add(popup);
            // Uses the popup's own index after adding it. With popupsOffset 80 and two popups
            // already stacked, the new one lands at 80 - 2*5 = 70.
            popup.transform.localPosition =
                new Vector3(0f, 0f, popupsOffset - _popupsStack.FindIndex(a => a == popup) * 5f);

            PopupCamera.CameraEnabled = true;
            // Input stays off until the screen's show animation calls back. The caller's callback
            // runs before input returns.
            PopupCamera.InputEnabled = false;

            if (popup.Settings.PopupType == PopupType.Dimm)
            {
                PopupCamera.ShowDummy();
            }

            // The blocker is on for every popup type. Only Dimm popups also fade in the dummy
            // sprite.
            PopupCamera.BlockColliderEnabled = true;

            popup.Show(popupData, () =>
            {
                callback?.Invoke();
                _popupCamera.InputEnabled = true;
            });

            PopupShowEvent(popupId);
        }

        if (_soundManager != null)
        {
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", .5f, .1f);
        }
    }

    /// <summary>
    /// Input is turned off at once. In the confirmation branch only OnSuccess or OnFailed turns it
    /// back on.
    /// </summary>
    public virtual void ClosePopup(Action callback = null)
    {
        if (!IsAnyPopupsOpened)
        {
            return;
        }

        var popup = _popupsStack.Last();
        PopupCamera.InputEnabled = false;

        if (popup is PopupScreenWindowWithCloseConfirmation)
        {
            var popupWithCloseConfirmation = (PopupScreenWindowWithCloseConfirmation)popup;
            popupWithCloseConfirmation.AskToClosePopup(
                OnSuccess: () => { popup.Hide(() =>
                    {
                        ComleteClosePopup();
                        callback?.Invoke();
                        PopupCloseEvent(popup.PopupData.PopupId);
                        PopupCamera.InputEnabled = true;
                    });
                },
                OnFailed: () => { PopupCamera.InputEnabled = true; }
            );

        }
        else
        {
            // The caller's callback and the close event run after the popup has been removed from
            // the stack and the one below has started showing again.
            popup.Hide(() =>
            {
                ComleteClosePopup();
                callback?.Invoke();
                PopupCloseEvent(popup.PopupData.PopupId);
                PopupCamera.InputEnabled = true;
            });
        }

    }

    /// <summary>
    /// Unlike ClosePopup, this keeps the popup on the stack and only deactivates it, so
    /// ComleteClosePopup can bring it back later.
    /// </summary>
    protected virtual void HidePopup(Action callback)
    {
        if (!IsAnyPopupsOpened)
        {
            return;
        }

        PopupCamera.InputEnabled = false;
        var popup = _popupsStack.Last();
        popup.Hide(() =>
        {
            popup.gameObject.SetActive(false);
            callback?.Invoke();
            PopupHideEvent(popup.PopupData.PopupId);
            PopupCamera.InputEnabled = true;
        });
    }

    /// <summary>
    /// Indices outside 0..Count-1 are ignored. The popup is destroyed without a hide animation or
    /// any event.
    /// </summary>
    public virtual void RemovePopupFromStack(int id)
    {
        if (id < 0 || _popupsStack.Count <= id)
        {
            return;
        }

        var popup = _popupsStack[id];
        _popupsStack.Remove(popup);
        Destroy(popup.gameObject);
    }

    public virtual void RemovePenultPopupFromStack()
    {
        // With one or zero popups the index is -1 or -2, so the guard turns it into a no-op.
        RemovePopupFromStack(_popupsStack.Count - 2);
    }

    /// <summary>
    /// Removes and destroys every popup that is not shown, searching from the start again after
    /// each removal. Shown popups, normally the top, stay.
    /// </summary>
    public virtual void RemoveAllFromStack()
    {
        while (_popupsStack.Any(obj => !obj.IsShown))
        {
            var index = _popupsStack.FindIndex(obj => !obj.IsShown);
            var popup = _popupsStack[index];
            _popupsStack.RemoveAt(index);
            Destroy(popup.gameObject);
        }
    }

    /// <summary>
    /// Expects a non-empty stack and always removes the last entry.
    /// </summary>
    protected virtual void ComleteClosePopup()
    {
        var popup = _popupsStack.Last();
        _popupsStack.Remove(popup);
        Destroy(popup.gameObject);

        if (IsAnyPopupsOpened)
        {
            var oldPopup = _popupsStack.Last();
            PopupCamera.InputEnabled = false;
            // The popup is reactivated before Show, because fullscreen screens start a coroutine
            // in OnShow, which Unity refuses on an inactive GameObject.
            oldPopup.gameObject.SetActive(true);
            oldPopup.Show(oldPopup.PopupData, () => { _popupCamera.InputEnabled = true; });
            PopupShowEvent(oldPopup.PopupData.PopupId);

            // When the popup now on top is not a Dimm popup, the dimmer left by the closed one is
            // faded out.
            if (oldPopup.Settings.PopupType != PopupType.Dimm)
            {
                PopupCamera.HideDummy();
            }
        }
        else
        {
            // This is the only close path that disables the camera and blocker and sets the music
            // back to 1f.
            PopupCamera.HideDummy();
            PopupCamera.CameraEnabled = false;
            PopupCamera.BlockColliderEnabled = false;

            if (_soundManager != null)
            {
                _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 1f, .1f);
            }
        }
    }

    #region Events

    protected void PopupShowEvent(PopupId popupId)
    {
        OnPopupShow?.Invoke(popupId);
    }

    protected void PopupHideEvent(PopupId popupId)
    {
        OnPopupHide?.Invoke(popupId);
    }

    protected void PopupCloseEvent(PopupId popupId)
    {
        OnPopupClose?.Invoke(popupId);
    }

    #endregion

    #endregion

    #region Other functions

    /// <summary>
    /// Регистрация фабрики - вызывается в фабрике на Initialize
    /// </summary>
    public void RegisterFactory(PopupFactory popupFactory)
    {
        _popupFactory = popupFactory;
    }

    #endregion
}
