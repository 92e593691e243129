/*
 * Rewrites the TextMeshPro text through ArabicFixer.Fix once, at Start; text assigned later is
 * left as it is.
 */
using ArabicSupport;
using TMPro;
using UnityEngine;

namespace Localization
{
	public class ArabicWordFixer : MonoBehaviour
	{
		[SerializeField]
		private TextMeshPro _textField = null;

		private void Start()
		{
			_textField.text = ArabicFixer.Fix(_textField.text, false, false);
		}
	}
}
