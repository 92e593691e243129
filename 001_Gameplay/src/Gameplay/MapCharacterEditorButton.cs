/*
 * Map button that opens the inspector-chosen popup with the user's current person and a callback
 * that saves whatever person the popup returns as the user personality.
 */
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class MapCharacterEditorButton : AbstractMapButton
    {
        [SerializeField]
        private PopupId _popupId;

        [Inject]
        private readonly PopupManager _popupManager;

        [Inject]
        private readonly UserData.UserPersonalityService _userPersonalityService;

        protected override void ButtonAction()
        {
            BuildingClickEvent();
            _popupManager.ShowPopup(_popupId, null, _userPersonalityService.UserPerson, new System.Action<UserData.Saves.Person>(CompleteCharacterCreation));
        }

        private void CompleteCharacterCreation(UserData.Saves.Person person)
        {
            _userPersonalityService.SetUserPersonality(person);
        }

        /// <summary>
        /// Returns false for every id, so this button never matches a mini game.
        /// </summary>
        public override bool MiniGameCompare(MiniGameId miniGameId)
        {
            return false;
        }
    }
}
