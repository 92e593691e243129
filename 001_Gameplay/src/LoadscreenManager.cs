/*
 * Shows and hides a load-screen object with short delays. Show activates the screen, waits the
 * show time, then runs the callback. Hide waits the hide time, deactivates the screen, then runs
 * its callback. Both return their delay so callers can time other effects, and both coroutines are
 * virtual for subclasses to override.
 */
using System.Collections;
using System;
using UnityEngine;

public class LoadscreenManager : MonoBehaviour
{
    [SerializeField]
    protected bool _loadScreenDefaultState;

    [SerializeField]
    protected GameObject _screen;

    protected bool _isLoadScreenShowed;

    [SerializeField]
    protected float LoadScreenShowTime = 0.1f;

    [SerializeField]
    protected float LoadScreenHideTime = 0.1f;

    public virtual bool IsLoadScreenShowed
    {
        get => _isLoadScreenShowed;

        // Setting the flag also toggles the screen object, so the two always match.
        protected set
        {
            _isLoadScreenShowed = value;
            _screen.SetActive(_isLoadScreenShowed);
        }
    }


    protected virtual void Start() => 
        IsLoadScreenShowed = _loadScreenDefaultState;
    

    public float Show(LevelId levelForLoad, Action callback)
    {
        StartCoroutine(ShowCoroutine(levelForLoad, callback));

        return LoadScreenShowTime;
    }

    protected virtual IEnumerator ShowCoroutine(LevelId nextLevel, Action callback)
    {
        IsLoadScreenShowed = true;

        yield return new WaitForSeconds(LoadScreenShowTime);

        if (callback == null)
            yield break;

        callback();
    }

    public float Hide(Action callback)
    {
        StartCoroutine(HideCoroutine(callback));

        return LoadScreenHideTime;
    }

    protected virtual IEnumerator HideCoroutine(Action callback)
    {
        yield return new WaitForSeconds(LoadScreenHideTime);

        IsLoadScreenShowed = false;

        if (callback == null)
            yield break;

        callback();
    }
}
