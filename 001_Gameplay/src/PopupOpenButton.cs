/*
 * Button that opens the popup chosen in the inspector through PopupManager, with no callback and
 * no args.
 */
#region

using UnityEngine;
using Zenject;

#endregion

public class PopupOpenButton : AbstractButton
{
    #region Inject

    [Inject]
    private readonly PopupManager _popupManager;

    #endregion

    #region Serialize Fields

    [SerializeField]
    private PopupId _popupId;

    #endregion

    #region MonoBehaviour

    protected override void ButtonAction()
    {
        _popupManager.ShowPopup(_popupId);
    }

    #endregion
}
