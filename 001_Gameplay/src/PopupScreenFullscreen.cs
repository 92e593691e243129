/*
 * Fullscreen popup that shows in two stages: the background fades in over half of showTime, then
 * the listed elements scale up over the other half. Hiding runs in reverse. Both stages run in a
 * coroutine, which calls the manager's callback once both halves have elapsed.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

#endregion

public class PopupScreenFullscreen
    : AbstractPopupScreen
{
    #region Serialize Fields

    [SerializeField]
    protected UniversalSprite mainBG;

    [SerializeField]
    protected float bgAlphaValue = 1f;

    [SerializeField]
    protected float showTime = 0.4f;

    [SerializeField]
    protected float hideTime = 0.2f;

    [SerializeField]
    protected List<Transform> _elems = new List<Transform>();

    #endregion

    #region Unity Lifecycle

    /// <summary>
    /// Starts the background fully transparent, so the first show fades it in instead of popping.
    /// </summary>
    private void Awake()
    {
        if (mainBG != null)
        {
            mainBG.SetAlpha(0f, 0f);
        }
    }

    #endregion

    #region Methods Implementation

    protected override void OnShow(Action callback)
    {
        // Elements are shrunk to zero before the coroutine starts, so they are invisible while the
        // background fades.
        _elems.ForEach(a => a.localScale = Vector3.zero);
        StartCoroutine(OnShowCoroutine(callback));
    }

    protected override void OnHide(Action callback)
    {
        StartCoroutine(OnHideCoroutine(callback));
    }

    /// <summary>
    /// With showTime 0.4 the background fades from 0 to 0.2 s, the elements grow from 0.2 to 0.4 s,
    /// and the callback runs at about 0.4 s.
    /// </summary>
    protected virtual IEnumerator OnShowCoroutine(Action callback)
    {
        if (mainBG != null)
        {
            mainBG.SetAlpha(bgAlphaValue, showTime/2);
        }

        yield return new WaitForSeconds(showTime/2);

        _elems.ForEach(a => a.DOScale(Vector3.one, showTime/2));

        yield return new WaitForSeconds(showTime/2);

        callback?.Invoke();
    }

    /// <summary>
    /// With hideTime 0.2 the elements shrink over 0.1 s, then the background fades over the next
    /// 0.1 s before the callback.
    /// </summary>
    protected virtual IEnumerator OnHideCoroutine(Action callback)
    {
        _elems.ForEach(a => a.DOScale(Vector3.zero, hideTime/2));

        yield return new WaitForSeconds(hideTime/2);

        if (mainBG != null)
        {
            mainBG.SetAlpha(0f, hideTime/2);
        }

        yield return new WaitForSeconds(hideTime/2);

        callback?.Invoke();
    }

    #endregion
}
