/*
 * Builds a character's look and keeps it current. Load applies skin, hair and face decor from a
 * PersonLook, then clothes and age. While auto-refresh is on, clothes are reread from the
 * equipment service on change events, using the partner's or the user's id according to IsPartner.
 * Each suit switch also sets the animator's trimmed-animations flag, which
 * CharacterSubStateBehavior reads. When the random events service is present, a good or bad news
 * animation waits until the random-event popup closes.
 */
using UnityEngine;
using Zenject;
using UserData;
using Gameplay.RandomEvents;
using System.Linq;

namespace Character
{
    public class CharacterLoader : MonoBehaviour
    {
        /// <summary>
        /// Name of the animator bool parameter, shared with CharacterSubStateBehavior.
        /// </summary>
        public const string IsTriamedAnims = "IsTrimed";

        [Inject]
        private readonly UserEquipmentService _userEquipmentService = null;
        
        [Inject]
        private readonly UserPersonalityService _userPersonalityService = null;

        [Inject]
        private readonly PersonLookFactory _personLookFactory = null;
        
        [Inject]
        private readonly PopupManager _popupManager = null;

        /// <summary>
        /// Optional binding; when it is absent, OnEnable and OnDisable both skip the popup and
        /// random-event subscriptions.
        /// </summary>
        [InjectOptional]
        private readonly RandomEventsService _randomEventsService = null;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private Sex _sex;

        [SerializeField, Header("Character look")]
        private CharacterSkin _skin;

        [SerializeField]
        private CharacterHair _hair;

        [SerializeField]
        private CharacterFaceDecor _faceDecor;

        [SerializeField, Header("Clothes")]
        private bool _autoRefreshClothes = false;

        [SerializeField]
        private GameObject _smile;

        [SerializeField]
        private System.Collections.Generic.List<GameObject> _nakedStateObjects = new System.Collections.Generic.List<GameObject>();

        [SerializeField]
        private System.Collections.Generic.List<CharacterSuit> _clothes = new System.Collections.Generic.List<CharacterSuit>();

        CharacterSuit _currentSuit;

        /// <summary>
        /// Holds a pending random-event reaction and its result until the matching popup closes.
        /// </summary>
        private bool _needToShow = false;
        private bool _cachedStatus = true;
        public bool IsGoodsPurchasedHandler { private get; set; } = true;

        [SerializeField]
        private System.Collections.Generic.List<GameObject> _mouths = new System.Collections.Generic.List<GameObject>();

        public Animator Animator => _animator;

        public Sex Sex => _sex;

        public bool AutoRefreshClothes { set => _autoRefreshClothes = value; }

        private void OnEnable()
        {
            _userEquipmentService.OnClothesChanged += RefreshClothes;
            _userEquipmentService.OnPartnerClothesChanged += RefreshClothes;
            _userPersonalityService.OnAgeChanged += AgeChangedHandler;
            if (_randomEventsService == null)
                return;

            _popupManager.OnPopupClose += PopupCloseHandler;
            _randomEventsService.OnRandomEventEffect += RandomEventEffectHandler;
        }

        private void OnDisable()
        {
            _userEquipmentService.OnClothesChanged -= RefreshClothes;
            _userEquipmentService.OnPartnerClothesChanged -= RefreshClothes;
            _userPersonalityService.OnAgeChanged -= AgeChangedHandler;
            if (_randomEventsService == null)
                return;

            _popupManager.OnPopupClose -= PopupCloseHandler;
            _randomEventsService.OnRandomEventEffect -= RandomEventEffectHandler;
        }

        public void Load(PersonLook personLook)
        {
            if (ReferenceEquals(personLook, null)) return;

            // Skin goes first, because hair and face decor push brow and face-decor colors onto
            // the skin's active face, and those are ignored while the skin has none.
            _skin.SetPart(personLook.FaceAndSkin.ItemId);
            _skin.SetColor(_personLookFactory.GetSkinColor(_sex, personLook.FaceAndSkin.ColorId));

            _hair.SetPart(personLook.Hair.ItemId);
            _hair.SetColor(_personLookFactory.GetHairColor(_sex, personLook.Hair.ColorId));

            _faceDecor.SetPart(personLook.FaceDecor.ItemId);
            _faceDecor.SetColor(_personLookFactory.GetFaceDecorColor(_sex, personLook.FaceDecor.ColorId));

            // Does nothing unless auto-refresh is on.
            RefreshClothes();
            
            AgeChangedHandler();
        }

        private void AgeChangedHandler()
        {
            // Maps ages 35 to 75 onto 0 to 1 for the aging overlay; for example, age 55 gives
            // 20/40 = 0.5, age 30 gives 0 and age 80 gives 1.
            float ageChanges = Mathf.Clamp(_userPersonalityService.Age - 35, 0, 40) / 40f;
            _skin.SetAgeChanges(ageChanges);
        }

        private void RefreshClothes()
        {
            if (!_autoRefreshClothes) return;

            SetClothes(IsPartner ? _userEquipmentService.PartnerClothesId : _userEquipmentService.ClothesId);
        }

        public bool IsPartner { private get; set; }

        public void SetClothes(string id)
        {
            // Hides the old suit and brings back the naked-state objects before the new suit is
            // chosen.
            DisableClothes();
            // Ids are matched against the suit GameObject names; an unknown id falls back to the
            // first suit in the list.
            _currentSuit = _clothes.FirstOrDefault(a => a.SuitId == id);

            if (_currentSuit == null)
            {
                _currentSuit = _clothes[0];
            }

            // Has to run after _currentSuit is set, because the check reads that suit's id.
            _animator.SetBool(IsTriamedAnims, IsAnimationsTrimed());

            _nakedStateObjects.ForEach(a => a.SetActive(false));

            _currentSuit.Activate();
        }

        public void DisableClothes()
        {
            if (_currentSuit == null)
            {
                return;
            }

            _currentSuit.Deactivate();
            _nakedStateObjects.ForEach(a => a.SetActive(true));
            _currentSuit = null;
        }

        private bool IsAnimationsTrimed()
        {
            if (_sex == Sex.Female)
            {
                // Only these female suit ids use the trimmed animation set, and male characters
                // never do.
                if (_currentSuit.SuitId == "C3" ||
                    _currentSuit.SuitId == "C4" ||
                    _currentSuit.SuitId == "C8" ||
                    _currentSuit.SuitId == "C9" ||
                    _currentSuit.SuitId == "CI6" ||
                    _currentSuit.SuitId == "CI9")
                {
                    return true;
                }
            }
            return false;
        }

        public void SetForcedSmile(bool state)
        {
            // The mouth objects and the smile object are always put in opposite states.
            _mouths.ForEach(a => a.SetActive(!state));

            _smile.SetActive(state);
        }

        private void RandomEventEffectHandler(bool status)
        {
            // Only records the result; the animation waits for the popup to close.
            _needToShow = true;
            _cachedStatus = status;
        }

        private void PopupCloseHandler(PopupId popupId)
        {
            // Partners never react, and a pending reaction stays pending through other popups.
            if (!_needToShow || IsPartner || popupId != PopupId.SimpleRandomEvent)
                return;

            _needToShow = false;

            _animator.SetTrigger(
                _cachedStatus ? "GoodNews" : "BadNews");
        }
    }
}
