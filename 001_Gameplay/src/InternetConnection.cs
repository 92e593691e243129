/*
 * Runs success when the device reaches a network, else runs failed and, unless the message is none
 * or DontShow, tells the player through a system dialog with the text
 * "Common.Allert.LostInternet.<message>".
 */
using System;
using System.Collections.Generic;
using Localization;
using UnityEngine;
using Zenject;

public class InternetConnection : IInternetConnection
{
    [Inject] private readonly ILocalizationController _localizationController;
    [Inject] private readonly ISystemDialogService _systemDialogService;

    public void CheckConnection(Action success, Action failed = null, LostInternetMessage message = LostInternetMessage.Show)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            success?.Invoke();
            return;
        }

        failed?.Invoke();

        if (message == LostInternetMessage.none || message == LostInternetMessage.DontShow)
        {
            return;
        }

        _systemDialogService.Show(new MobileSystemDialog(
            _localizationController.GetText("Common.Allert.Attention"),
            _localizationController.GetText($"Common.Allert.LostInternet.{message}"),
            new List<MobileSystemDialogButton> { new MobileSystemDialogButton(_localizationController.GetText("Common.Ok")) }));
    }
}
