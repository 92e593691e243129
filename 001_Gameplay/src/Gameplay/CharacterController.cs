/*
 * Shows the player's character and, when one exists, the partner. Each is a CharacterLoader
 * instantiated from a prefab chosen by sex and placed under _characterParent. Awake builds both
 * from the current personality data. Change events from the personality service then either
 * reapply the look or, when the sex has changed, destroy the object and build it again. Position
 * and scale are copied from the current house's waypoints when an object is created and again on
 * each world refresh from the base class.
 */
using UnityEngine;
using Zenject;
using Character;
using UserData;

namespace Gameplay
{
    /* Контроллер для отображения главного персонажа и вторичного */
    public class CharacterController : AbstractHousePlacedObject
    {
        private const string CharacterLayer = "Default(Character)";

        [Inject]
        private readonly DiContainer _diContainer;
        [Inject]
        private readonly PersonLookFactory _personLookFactory;
        [Inject]
        private readonly UserPersonalityService _userPersonalityService;

        [SerializeField]
        private Transform _characterParent;

        /// <summary>
        /// Stays null until the matching person exists; each refresh method checks for null and
        /// does nothing until then.
        /// </summary>
        private CharacterLoader _characterLoader;
        private CharacterLoader _partnerLoader;

        protected override void OnEnable()
        {
            base.OnEnable();
            // Person changes are handled only while this object is enabled.
            _userPersonalityService.OnUserPersonChanged += UserPersonChangedHandler;
            _userPersonalityService.OnUserPartnerPersonChanged += UserPartnerPersonChangedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _userPersonalityService.OnUserPersonChanged -= UserPersonChangedHandler;
            _userPersonalityService.OnUserPartnerPersonChanged -= UserPartnerPersonChangedHandler;
        }

        protected override void WorldRefreshHandler()
        {
            RefreshCharacterPos();
            RefreshPartnerPos();
        }

        private void Awake()
        {
            // Each object is created before its look is loaded, because the refresh methods need
            // an existing loader.
            LoadCharacter();
            RefreshCharacter();
            LoadPartner();
            RefreshPartner();
        }

        /// <summary>
        /// A missing loader is created. An existing loader is rebuilt only when the sex has
        /// changed, because the prefab depends on sex; otherwise it just receives the new look.
        /// </summary>
        private void UserPersonChangedHandler()
        {
            if (_characterLoader == null)
            {
                LoadCharacter();
            }
            else if (_characterLoader.Sex != _userPersonalityService.UserPerson.Sex)
            {
                // Object.Destroy takes effect at the end of the frame, but LoadCharacter replaces
                // the field right away.
                Object.Destroy(_characterLoader.gameObject);
                LoadCharacter();
            }
            RefreshCharacter();
        }

        private void UserPartnerPersonChangedHandler()
        {
            if (_partnerLoader == null)
            {
                LoadPartner();
            }
            else
            {
                // The partner follows the same rule: rebuild when the sex changes, otherwise only
                // reload the look.
                if (_partnerLoader.Sex != _userPersonalityService.UserPartnerPerson.Sex)
                {
                    Object.Destroy(_partnerLoader.gameObject);
                    LoadPartner();
                }
            }
            RefreshPartner();
        }

        private void LoadCharacter()
        {
            if (!_userPersonalityService.IsUserPersonCreated)
            {
                return;
            }
            var go = _personLookFactory.GetCharacterPrefab(_userPersonalityService.UserPerson.Sex);
            _characterLoader = _diContainer.InstantiatePrefabForComponent<CharacterLoader>(go);
            _characterLoader.gameObject.SetLayerRecursively(LayerMask.NameToLayer(CharacterLayer));
            _characterLoader.name = "Character";
            _characterLoader.transform.SetParent(_characterParent);
            RefreshCharacterPos();
        }

        private void RefreshCharacterPos()
        {
            // With no current house there is no waypoint to copy, so the object keeps its
            // placement until the next world refresh.
            if (_characterLoader == null || _gameplayWorld.CurrentHouse == null)
            {
                return;
            }
            _characterLoader.transform.position = _gameplayWorld.CurrentHouse.CharacterWp.position;
            _characterLoader.transform.localScale = _gameplayWorld.CurrentHouse.CharacterWp.localScale;
        }

        private void RefreshCharacter()
        {
            if (_characterLoader == null)
            {
                return;
            }
            _characterLoader.Load(_userPersonalityService.UserPerson.PersonLook);
        }

        private void LoadPartner()
        {
            if (!_userPersonalityService.IsPartnerPersonCreated)
            {
                return;
            }
            var go = _personLookFactory.GetCharacterPrefab(_userPersonalityService.UserPartnerPerson.Sex);
            _partnerLoader = _diContainer.InstantiatePrefabForComponent<CharacterLoader>(go);
            // Marks this loader as the partner before any look is loaded into it.
            _partnerLoader.IsPartner = true;
            _partnerLoader.name = "Partner";
            _partnerLoader.transform.SetParent(_characterParent);
            RefreshPartnerPos();
        }

        private void RefreshPartnerPos()
        {
            if (_partnerLoader == null || _gameplayWorld.CurrentHouse == null)
            {
                return;
            }
            _partnerLoader.transform.position = _gameplayWorld.CurrentHouse.PartnerWp.position;
            _partnerLoader.transform.localScale = _gameplayWorld.CurrentHouse.PartnerWp.localScale;
        }

        private void RefreshPartner()
        {
            if (_partnerLoader == null)
            {
                return;
            }
            _partnerLoader.Load(_userPersonalityService.UserPartnerPerson.PersonLook);
        }
    }
}
