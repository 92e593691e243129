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
    [SerializeField] private string _url;

    protected override void ButtonAction()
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
