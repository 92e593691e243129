/*
 * Continue button of the gate. It starts locked at Start, and on every gate result it enables or
 * disables its collider and swaps the locked and unlocked objects. When pressed, it runs the
 * gate's stored Transition and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace ParentalControl
{
	public class ParentalControlTransitionButton : AbstractButton
	{
		[Inject]
		private readonly NumericParentalControl _parentalControl = null;
		[Inject]
		private readonly PopupManager _popupManager = null;

		[SerializeField]
		private List<GameObject> _unlockedObjects = null;
		[SerializeField]
		private List<GameObject> _lockedObjects = null;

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

		private void Start()
		{
			Refresh(false);
		}

		protected override void ButtonAction()
		{
			// The transition runs before the popup closes; a null Transition is skipped and the
			// popup still closes.
			_parentalControl.Transition?.Invoke();
			_popupManager.ClosePopup(null);
		}

		private void ParentalControlResultHandler(bool result)
		{
			Refresh(result);
		}

		private void Refresh(bool state)
		{
			Collider.enabled = state;
			_unlockedObjects.ForEach(a => a.SetActive(state));
			_lockedObjects.ForEach(a => a.SetActive(!state));
		}
	}
}
