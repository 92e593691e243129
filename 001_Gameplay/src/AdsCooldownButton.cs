/*
 * Runs a rewarded-ad button tied to one currency type and a wallet-side cooldown. Pressing it
 * requests an ad with a fixed tag. The controller's reward event then marks the reward and reports
 * the view to the wallet service, and the later close event fires the caller's callback once.
 * While the wallet service reports no ad available for the currency, a one-second poll keeps the
 * collider off and the countdown label updated until an ad becomes available again.
 */
using System;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

public class AdsCooldownButton : AbstractButton
{
    private const string RewardAdTag = "popup_add_cyrrency";

    [Inject]
    private readonly AdvertismentController _advertismentController;
    [Inject]
    private readonly UserWalletService _userWalletService;

    [SerializeField]
    private CurrencyType _currencyType;
    [SerializeField]
    private GameObject _cooldownObject;
    [SerializeField]
    private TextMeshPro _cooldownLabel;

    /// <summary>
    /// Set only between a matching reward and the following close, so the callback runs at most
    /// once per rewarded view.
    /// </summary>
    private bool _rewardRecieved;
    /// <summary>
    /// Lets this instance ignore rewards carrying the same tag that it did not request itself.
    /// </summary>
    private bool _adRequested;

    private Action _callback;

    protected override void OnEnable()
    {
        base.OnEnable();
        _advertismentController.OnRewardRecieved += AdRewardRecievedHandler;
        _advertismentController.OnClosed += AdClosedHandler;
        CheckColldown();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        _advertismentController.OnRewardRecieved -= AdRewardRecievedHandler;
        _advertismentController.OnClosed -= AdClosedHandler;
        CancelInvoke(nameof(UpdateButton));
    }

    private void AdRewardRecievedHandler(int amount, string tag)
    {
        if (!_adRequested || !string.Equals(RewardAdTag, tag))
        {
            return;
        }

        _rewardRecieved = true;

        _userWalletService.AdsShowed(_currencyType);
        CheckColldown();
    }

    private void AdClosedHandler(Advertisment.AdType adType)
    {
        _adRequested = false;
        if (!_rewardRecieved || _callback == null)
        {
            return;
        }

        _rewardRecieved = false;
        _callback();
    }

    /// <summary>
    /// Refreshes at once, then starts one-second polling only if the currency is still on cooldown;
    /// UpdateButton stops the polling once ads become available.
    /// </summary>
    private void CheckColldown()
    {
        UpdateButton();
        if (_userWalletService.IsAdsAvailable(_currencyType))
        {
            return;
        }
        InvokeRepeating(nameof(UpdateButton), 1, 1);
    }

    public void SetCallback(Action callback)
    {
        _callback = callback;
    }

    private void UpdateButton()
    {
        var adsAvailable = _userWalletService.IsAdsAvailable(_currencyType);
        Collider.enabled = adsAvailable;
        _cooldownObject.SetActive(!adsAvailable);
        if (adsAvailable)
        {
            CancelInvoke(nameof(UpdateButton));
        }
        else
        {
            _cooldownLabel.text = _userWalletService.GetAdsCooldownString(_currencyType);
        }
    }

    protected override void ButtonAction()
    {
        _rewardRecieved = false;
        _adRequested = true;
        _advertismentController.ShowForced(Advertisment.AdType.Rewarded, RewardAdTag);
    }
}
