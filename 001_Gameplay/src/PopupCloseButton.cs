/*
 * Close button for the topmost popup. Clicking it calls ClosePopup on the injected PopupManager.
 */
#region

using UnityEngine;
using Zenject;

#endregion

public class PopupCloseButton : AbstractButton
{
    #region Inject

    [Inject]
    private readonly PopupManager _popupManager;

    #endregion

    #region Methods Implementation

    protected override void ButtonAction()
    {
        _popupManager.ClosePopup();
    }

    #endregion
}
