/*
 * Displays one signed currency change as a coloured number next to a currency icon. Init fills in
 * the text, colour and sprite. Enabling the object starts a coroutine that recentres the label
 * once its width is known.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace Popups
{
    public class CurrencyChangedView : MonoBehaviour
    {
        /// <summary>
        /// Text colours for gains per currency; RemovedColor covers losses, zero and unmatched
        /// types.
        /// </summary>
        private readonly Color EnergyAddedColor = new Color(0f, 0.67f, 1f);
        private readonly Color HealthAddedColor = new Color(0.96f, 0.18f, 0.22f);
        private readonly Color HappinessAddedColor = new Color(0.98f, 0.42f, 0f);
        private readonly Color MoneyAddedColor = new Color(0.27f, 0.64f, 0f);
        private readonly Color RemovedColor = new Color(0.44f, 0.44f, 0.44f);

        private const float IconRenderedWidth = 2.5f;
        [SerializeField] private Transform _transform;
        [SerializeField] private TextMeshPro _currencyChangedValueLabel;
        [SerializeField] private tk2dSprite _currencyIconSprite;

        private void OnEnable()
        {
            StartCoroutine(UpdateLabel());
        }

        public void Init(CurrencyType currencyType, int value)
        {
            // Positive values get a plus sign, negative a minus, and zero prints "0": 15 gives
            // "+15", -3 gives "-3".
            _currencyChangedValueLabel.text = value.ToString("+#;-#;0");
            _currencyChangedValueLabel.color = GetValueLabelColor(currencyType, value);
            _currencyIconSprite.SetSprite(GetIconSpriteName(currencyType, value));
        }

        private IEnumerator UpdateLabel()
        {
            // Waits until TextMeshPro has laid out the new text, so renderedWidth matches what
            // Init set.
            yield return new WaitForEndOfFrame();
            // Shifts by half the difference between label and icon widths: a label 4.5 wide gives
            // x = (4.5 - 2.5) / 2 = 1.
            _transform.SetLocalX((_currencyChangedValueLabel.renderedWidth - IconRenderedWidth) / 2);
        }

        /// <summary>
        /// Zero and negative values are grey; a currency type not listed below also falls back to
        /// grey.
        /// </summary>
        private Color GetValueLabelColor(CurrencyType currencyType, int value)
        {
            if (value <= 0)
            {
                return RemovedColor;
            }

            switch (currencyType)
            {
                case CurrencyType.energy:
                    return EnergyAddedColor;
                case CurrencyType.health:
                    return HealthAddedColor;
                case CurrencyType.happiness:
                    return HappinessAddedColor;
                case CurrencyType.money:
                    return MoneyAddedColor;
                default:
                    return RemovedColor;
            }
        }

        /// <summary>
        /// Only happiness and health have separate loss sprites; money and energy use one sprite
        /// either way, and unknown types get an empty name. Zero counts as a gain here but is grey
        /// in GetValueLabelColor.
        /// </summary>
        private string GetIconSpriteName(CurrencyType currencyType, int value)
        {
            switch (currencyType)
            {
                case CurrencyType.happiness:
                    return value < 0 ? "iconBigHappyL" : "iconBigHappy";
                case CurrencyType.health:
                    return value < 0 ? "iconBigHealthL" : "iconBigHealth";
                case CurrencyType.money:
                    return value < 0 ? "iconPopupBacks" : "iconPopupBacks";
                case CurrencyType.energy:
                    return value < 0 ? "iconPopupEnergy" : "iconPopupEnergy";
                default:
                    return string.Empty;
            }
        }
    }
}
