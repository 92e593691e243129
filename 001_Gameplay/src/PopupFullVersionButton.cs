/*
 * Button that marks the next full-version popup close as button-triggered, so the events sender
 * logs a tap instead of an auto show.
 */
using Analytics;
using UnityEngine;
using Zenject;

public class PopupFullVersionButton : AbstractButton
{
    [Inject] private readonly AnalyticsBaseEventsSender _baseEventsSender;

    protected override void ButtonAction()
    {
        _baseEventsSender.ClickOnPopupFullVersionButton();
    }
}
