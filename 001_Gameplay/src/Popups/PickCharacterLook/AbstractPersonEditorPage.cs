/*
 * Base for one page of the person editor: the owning popup is handed in through
 * SetPopupController, and a page shows or hides by toggling its GameObject.
 */
using UnityEngine;
using Zenject;

namespace Popups.PickCharacterLook
{
	public abstract class AbstractPersonEditorPage : MonoBehaviour
	{
		public AbstractPersonEditorPopup PopupController { get; private set; }

		public void SetPopupController(AbstractPersonEditorPopup popupController)
		{
			PopupController = popupController;
		}

		public virtual void Activate()
		{
			gameObject.SetActive(true);
		}

		public virtual void Deactivate()
		{
			gameObject.SetActive(false);
		}
	}
}
