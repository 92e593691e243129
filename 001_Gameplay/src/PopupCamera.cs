/*
 * Wraps the camera that renders popups, the global tk2d UI input switch, and a dimming sprite
 * ("dummy") whose collider blocks clicks behind popups. PopupManager drives all of it: it turns on
 * the camera and blocker when a popup opens, and it fades the dummy for Dimm popups. ShowDummy and
 * HideDummy share one tracked tween, so a new fade replaces a running one instead of fighting it.
 */
#region

using DG.Tweening;
using UnityEngine;

#endregion

public class PopupCamera
    : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    [Header("Camera")]
    private Camera camera;

    [SerializeField]
    private tk2dCamera tk2dCamera;

    [SerializeField]
    private tk2dUICamera tk2dUiCamera;

    [SerializeField]
    private UniversalSprite dummySprite;

    [SerializeField]
    private Collider dummyCollider;

    [SerializeField]
    [Header("Dummy")]
    [Space(10)]
    private float dummyAlpha = 0.7f;

    [SerializeField]
    private float dummyShowTime = 0.2f;

    [SerializeField]
    private float dummyHideTime = 0.1f;

    #endregion

    #region Fields

    private Tween dummyTween;

    #endregion

    #region Properties

    public UnityEngine.Camera Camera => camera;

    public tk2dCamera Tk2dCamera => tk2dCamera;

    public tk2dUICamera Tk2dUiCamera => tk2dUiCamera;

    /// <summary>
    /// Sets the tk2dUIManager singleton, so this switches input for all tk2d UI, not just popups.
    /// </summary>
    public bool InputEnabled
    {
        get => tk2dUIManager.Instance.InputEnabled;
        set => tk2dUIManager.Instance.InputEnabled = value;
    }

    public bool BlockColliderEnabled
    {
        get => dummyCollider.enabled;
        set => dummyCollider.enabled = value;
    }

    /// <summary>
    /// Turning the camera off deactivates this whole GameObject, including the dummy sprite and
    /// collider.
    /// </summary>
    public bool CameraEnabled
    {
        get => gameObject.activeSelf;
        set => gameObject.SetActive(value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The collider is enabled when the fade starts, so clicks are blocked while the sprite is
    /// still fading in. The tween reference is cleared when the fade finishes.
    /// </summary>
    public virtual void ShowDummy()
    {
        if (dummyTween is not null && dummyTween.IsPlaying())
        {
            dummyTween.Kill();
        }

        dummyTween =
            dummySprite
               .SetAlpha(
                    dummyAlpha,
                    dummyShowTime
                )
               .OnStart(() => { BlockColliderEnabled = true; })
               .OnComplete(() => dummyTween = null);
    }

    /// <summary>
    /// The blocking collider stays on until the fade-out finishes. Input behind the popup is
    /// blocked for the whole dummyHideTime.
    /// </summary>
    public virtual void HideDummy()
    {
        if (dummyTween is not null && dummyTween.IsPlaying())
        {
            dummyTween.Kill();
        }

        dummyTween =
                dummySprite
                   .SetAlpha(0f, dummyHideTime)
                   .OnComplete(
                        () =>
                        {
                            dummyTween = null;
                            BlockColliderEnabled = false;
                        }
                    );
    }

    #endregion
}
