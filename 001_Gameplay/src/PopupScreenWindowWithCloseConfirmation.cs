/*
 * Window popup whose close can be confirmed through AskToClosePopup.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PopupScreenWindowWithCloseConfirmation
    : PopupScreenWindow
{
    public virtual void AskToClosePopup(Action OnSuccess, Action OnFailed)
    {
    }
}
