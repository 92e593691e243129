using UnityEngine;
using Zenject;
using UserData;

public class RateButton : AbstractButton
{
    [Inject]
    private readonly IOSNativeReview _iosNativeReview = null;

    [Inject]
    private readonly IInternetConnection _internetConnection = null;

    protected override void ButtonAction()
    {
        _internetConnection.CheckConnection(() =>
        {
            if (_iosNativeReview.IsAvailable)
            {
                _iosNativeReview.Show();
            }
        });
    }
}
