/*
 * Shows one action effect as a signed, coloured number with an icon for its currency. It is filled
 * in by SetEffect.
 */
using GameSettings;
using tk2dRuntime.TileMap;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace Gameplay
{
	public class ClickActionEffect : MonoBehaviour
	{
		[SerializeField] private TextMeshPro _valueLabel;
		[SerializeField] private tk2dSprite _currencyIconSprite;
		[SerializeField] private Color _positiveLabelColor;
		[SerializeField] private Color _negativeLabelColor;
		
		public void SetEffect (ActionEffect effect)
		{
			// The sign is written out separately from the absolute value: -5 shows as "-5", and
			// zero counts as positive, showing "+0".
			_valueLabel.text = string.Format ("{0}{1}", effect.ChangingValue >= 0 ? "+" : "-", Mathf.Abs (effect.ChangingValue).ToString ());
			_valueLabel.color = effect.ChangingValue >= 0 ? _positiveLabelColor : _negativeLabelColor;
			// Only happiness, health and money set an icon. Any other currency, energy included,
			// keeps the sprite the prefab already has.
			switch ( effect.CurrencyType )
			{
				case CurrencyType.happiness:
					_currencyIconSprite.SetSprite ("iconParametrHappy");
					break;
				case CurrencyType.health:
					_currencyIconSprite.SetSprite ("iconParametrHeart");
					break;
				case CurrencyType.money:
					_currencyIconSprite.SetSprite ("iconParametrDollars");
					break;
			}
		}
	}
}
