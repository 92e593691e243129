/*
 * Opens the serialized URL after a connection check. The failure callback also calls Transition,
 * so the link opens either way unless a subclass overrides one of them.
 */
using UnityEngine;
using Zenject;

/// <summary>
/// Кнопка для открытия ссылки
/// </summary>
public class OpenUrlButton : AbstractButton
{
    [Inject] private readonly IInternetConnection _internetConnection;
    [Inject] private readonly IParentalControl _parentalControl;
    [Inject] private readonly PopupManager _popupManager;
    [SerializeField] private string _url;

    protected override void ButtonAction() => _parentalControl.ControlTransition(Open, () => _popupManager.ShowPopup(PopupId.ParentalControl));

    private void Open()
    {
        _internetConnection.CheckConnection(Transition, ShowLostInternetMessage, LostInternetMessage.none); 
    }

    protected virtual void ShowLostInternetMessage()
    {
        Transition();
    }

    protected virtual void Transition()
    {
        Application.OpenURL(_url);
    }
}
