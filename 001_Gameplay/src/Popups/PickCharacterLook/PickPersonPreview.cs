/*
 * Shows the look page's preview character under a holder and keeps it in step with the popup's
 * PersonLook. Refresh fetches the preview, resets it hidden and smiling, and loads the current
 * look unless the sex changed. After that, each look change reloads it.
 */
using Character;
using UnityEngine;
using Zenject;
using UserData;

namespace Popups.PickCharacterLook
{
	public class PickPersonPreview : MonoBehaviour
	{
		[Inject] private readonly UserPersonalityService _userPersonalityService;

		[SerializeField] private AbstractPersonLookPage _personLookPage;
		[SerializeField] private Transform _characterPreviewParent;

		private CharacterLoader _characterLoader;

		private void OnEnable()
		{
			_personLookPage.PopupController.OnPersonLookChanged += PersonLookChangedHandler;
		}
		
		private void OnDisable()
		{
			_personLookPage.PopupController.OnPersonLookChanged -= PersonLookChangedHandler;
		}

		public void Refresh()
		{
			_characterLoader = _personLookPage.GetPersonPreview();

			_characterLoader.transform.SetParent(_characterPreviewParent);
			_characterLoader.transform.localPosition = Vector3.zero;
			_characterLoader.transform.localScale = Vector3.one;
			_characterLoader.gameObject.SetActive(false);
			_characterLoader.SetForcedSmile(true);

			// After a sex change the look has been cleared, so the preview stays hidden until a
			// new look arrives.
			if (_personLookPage.IsSexChanged)
				return;

			PersonLookChangedHandler();
		}

		private void PersonLookChangedHandler()
		{
			Load(_personLookPage.PopupController.PersonLook);
		}

		public void Load(PersonLook personLook)
		{
			// With no preview yet or a null look, this does nothing and the preview keeps its
			// current visibility.
			if (_characterLoader == null || object.ReferenceEquals(personLook, null))
				return;

			_characterLoader.Load(personLook);
			_characterLoader.gameObject.SetActive(true);
		}
	}
}
