/*
 * Windowed popup that slides its _window transform between a hidden and a shown local position
 * with DOTween eases. It calls the manager's callback when the move completes. An optional sound
 * plays on show or hide when the matching flag is set and a SoundManager was bound.
 */
#region

using System;
using DG.Tweening;
using UnityEngine;
using Zenject;

#endregion

public class PopupScreenWindow
    : AbstractPopupScreen
{
    #region Inject

    /// <summary>
    /// Optional injection: without a bound SoundManager this stays null and no sounds play.
    /// </summary>
    [InjectOptional]
    protected readonly SoundManager _soundManager;
    
    #endregion

    #region Serialize Fields

    [SerializeField]
    protected Transform _window;

    [SerializeField]
    protected bool _isShowSound;

    [SerializeField]
    protected bool _isHideSound;

    [SerializeField]
    protected Vector3 _showedPos = new Vector3(0f, 0f, 0f);

    [SerializeField]
    protected Ease _showEase = Ease.OutBack;

    [SerializeField]
    protected float _showTime = .2f;

    /// <summary>
    /// The default hidden position is 20.48 units below the shown position, so the window slides up
    /// from below.
    /// </summary>
    [SerializeField]
    protected Vector3 _hiddenPos = new Vector3(0f, -20.48f, 0f);

    [SerializeField]
    protected Ease _hideEase = Ease.InBack;

    [SerializeField]
    protected float _hideTime = .2f;

    #endregion

    #region Unity Lifecycle

    /// <summary>
    /// Places the window at the hidden position first, so the first Show slides it in from there.
    /// </summary>
    protected virtual void Awake()
    {
        _window.localPosition = _hiddenPos;
    }

    #endregion

    #region Methods Implementation

    protected override void OnShow(Action callback)
    {
        if (_isShowSound && _soundManager != null)
        {
            _soundManager.PlaySfx("ui_popupShow");
        }
        // The callback runs only from the tween's OnComplete. PopupManager keeps input off until
        // then.
        _window.DOLocalMove(_showedPos, _showTime).SetEase(_showEase).OnComplete(() => callback?.Invoke());
    }

    protected override void OnHide(Action callback)
    {
        if (_isHideSound && _soundManager != null)
        {
            _soundManager.PlaySfx("ui_popupHide");
        }
        _window.DOLocalMove(_hiddenPos, _hideTime).SetEase(_hideEase).OnComplete(() => callback?.Invoke());
    }

    #endregion
}
