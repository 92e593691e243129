/*
 * Digit button of the numeric gate. A press disables its collider, shows the picked look and
 * passes its number to the gate. When the gate reports a failure, every digit button re-enables
 * and reverts; on success each stays disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace ParentalControl
{
	public class NumericParentalControlButton : AbstractButton
	{
		[Inject]
		private readonly NumericParentalControl _parentalControl = null;

		[SerializeField]
		private List<GameObject> _unpickedObjects = null;
		[SerializeField]
		private List<GameObject> _pickedObjects = null;

		[SerializeField]
        private int _number = 0;

        private void OnEnable()
        {
			base.OnEnable();
			_parentalControl.OnParentalControlResult += ParentalControlResultHandler;
        }

        private void OnDisable()
        {
			base.OnDisable();
			_parentalControl.OnParentalControlResult -= ParentalControlResultHandler;
        }

        protected override void ButtonAction()
        {
			// Disabling the collider first stops the same digit from being picked twice in one
			// attempt.
			Collider.enabled = false;
			Refresh(true);
			_parentalControl.PickNumber(_number);
        }

        private void ParentalControlResultHandler(bool result)
		{
			if (!result)
			{
				Collider.enabled = true;
				Refresh(false);
			}
			else
			{
				Collider.enabled = false;
			}
		}

		private void Refresh(bool state)
		{
			_unpickedObjects.ForEach(a => a.SetActive(!state));
			_pickedObjects.ForEach(a => a.SetActive(state));
		}
	}
}
