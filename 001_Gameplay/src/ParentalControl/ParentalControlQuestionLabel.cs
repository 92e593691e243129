/*
 * Shows the gate's question text. The text is filled at Start and rewritten after each failed
 * attempt, because the gate draws a new sequence then; a success leaves it unchanged.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace ParentalControl
{
	public class ParentalControlQuestionLabel : MonoBehaviour
	{
		[Inject]
		private readonly IParentalControl _parentalControl = null;

		[SerializeField]
		private TMP_Text _label = null;

		private void OnEnable()
		{
			_parentalControl.OnParentalControlResult += ParentalControlResultHandler;
		}

		private void OnDisable()
		{
			_parentalControl.OnParentalControlResult -= ParentalControlResultHandler;
		}

		private void Start()
		{
			RefreshLabel();
		}

		private void RefreshLabel()
		{
			_label.text = _parentalControl.Question;
		}

		private void ParentalControlResultHandler(bool result)
		{
			if (!result)
				RefreshLabel();
		}
	}
}
