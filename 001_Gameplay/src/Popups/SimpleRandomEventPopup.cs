/*
 * Shows a random event and applies its consequences during Zenject injection, as soon as the popup
 * is built rather than on a button press. Events with no action roll each currency change, apply
 * it to the wallet, and add a CurrencyChangedView per change. Events with an action show the
 * localized action text and reset or complete the matching user activity. Money changes are rolled
 * as a percentage of the current salary and converted before being applied and shown.
 */
using Gameplay.RandomEvents;
using GameSettings;
using Localization;
using System;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Popups
{
    public class SimpleRandomEventPopup : PopupScreenWindow
    {
        private const string ActionFormat = "RandomEvent.Action.{0}";

        [Inject] private readonly ILocalizationController _localizationController;
        [Inject] private readonly UserWalletService _userWalletService;
        [Inject] private readonly UserWorkService _userWorkService;
        [Inject] private readonly UserActivitiesService _userActivitiesService;

        [SerializeField] private TextMeshPro _descriptionText;
        [Header("Currency changed")]
        [SerializeField] private GameObject _currencyChangedObj;
        [SerializeField] private CurrencyChangedView _currencyChangedView;
        [Header("Action")]
        [SerializeField] private GameObject _actionObj;
        [SerializeField] private TextMeshPro _actionLabel;

        [Inject]
        private void InjectionParams(AbstractRandomEventData randomEventData)
        {
            // With no event, the popup is left unfilled and nothing is applied.
            if (randomEventData.RandomEvent == null)
                return;

            _descriptionText.text = randomEventData.GetDescriptionText();
            if (randomEventData.RandomEvent.ActionType == RandomEventActionType.None)
            {
                _currencyChangedObj.SetActive(true);
                InitCurrencyChangingViews(randomEventData);
            }
            else
            {
                _actionObj.SetActive(true);
                _actionLabel.text = _localizationController.GetText(string.Format(ActionFormat, randomEventData.RandomEvent.ActionType.ToString()));
                UserActivityType activityType;
                // The activity is found by matching the event type's name to a UserActivityType
                // name. With no match the action label still shows, but nothing is reset or
                // completed.
                if (!Enum.TryParse(randomEventData.RandomEventType.ToString(), out activityType))
                    return;

                // Other action types only display their label.
                switch (randomEventData.RandomEvent.ActionType)
                {
                    case RandomEventActionType.Reseting:
                        _userActivitiesService.ResetCurrentAction(activityType);
                        break;
                    case RandomEventActionType.Completing:
                        _userActivitiesService.CompleteCurrentAction(activityType);
                        break;
                }
            }
        }

        private void InitCurrencyChangingViews(AbstractRandomEventData randomEventData)
        {
            foreach (var changeValue in randomEventData.RandomEvent.CurrencyChangeValues)
            {
                // The integer Random.Range excludes its upper bound, so +1 makes MaxValue
                // reachable: min -5 and max 5 roll -5 to 5.
                var currencyChangeValue = UnityEngine.Random.Range(changeValue.MinValue, changeValue.MaxValue + 1);

                ApplyCurrencyChange(changeValue.CurrencyType, currencyChangeValue);

                // Each clone is activated below, and its OnEnable starts the coroutine that
                // recentres it after layout.
                var changedViewClone = Instantiate(_currencyChangedView);
                changedViewClone.transform.SetParent(_currencyChangedObj.transform);
                changedViewClone.transform.localPosition = Vector3.zero;
                // Money is shown as the converted amount, the same value added to the wallet;
                // other currencies show the raw roll.
                changedViewClone.Init(changeValue.CurrencyType, changeValue.CurrencyType == CurrencyType.money ? GetMoneyValue(currencyChangeValue) : currencyChangeValue);
                changedViewClone.gameObject.SetActive(true);
            }

            // childCount counts every child of the container. Three children are scaled to 0.75
            // with spacing 3.6, four to 0.55 with spacing 2.5; any other count keeps its scale and
            // uses spacing 4.
            switch (_currencyChangedObj.transform.childCount)
            {
                case 3:
                    foreach (Transform child in _currencyChangedObj.transform)
                    {
                        child.localScale = Vector3.one * 0.75f;
                    }

                    _currencyChangedObj.transform.AlignChildsByX(3.6f);
                    break;
                case 4:
                    foreach (Transform child in _currencyChangedObj.transform)
                    {
                        child.localScale = Vector3.one * 0.55f;
                    }

                    _currencyChangedObj.transform.AlignChildsByX(2.5f);
                    break;
                default:
                    _currencyChangedObj.transform.AlignChildsByX(4);
                    break;
            }
        }

        private void ApplyCurrencyChange(CurrencyType currencyType, int value)
        {
            // Currency types not listed leave the wallet unchanged.
            switch (currencyType)
            {
                case CurrencyType.happiness:
                    _userWalletService.Happiness += value;
                    break;
                case CurrencyType.health:
                    _userWalletService.Health += value;
                    break;
                case CurrencyType.energy:
                    _userWalletService.Energy += value;
                    break;
                case CurrencyType.money:
                    _userWalletService.Money += GetMoneyValue(value);
                    break;
            }
        }

        private int GetMoneyValue(int value)
        {
            // The value is a percentage of salary: 5 with a salary of 1000 gives 50. A result that
            // rounds to 0, such as 1% of 40, becomes 10 carrying the sign of the value.
            // Mathf.Sign(0) is 1, so a roll of 0 gives +10.
            var money = Mathf.RoundToInt((value / 100f) * _userWorkService.CurrentSalary);
            return money == 0 ? Mathf.RoundToInt(10 * Mathf.Sign(value)) : money;
        }
    }
}
