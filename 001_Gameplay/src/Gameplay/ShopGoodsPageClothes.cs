/*
 * Clothes variant of the shop page that dresses a preview character instead of showing the current
 * panel. Init builds one male and one female character loader, both hidden, before the base page
 * creates the panels. Partner mode switches whose look and sex the preview uses. Refresh swaps to
 * the loader for the current sex, loads that look, puts the current good's clothes on it and
 * raises OnPartnerModeChanged. While scrolling, the panel returns and the clothes come off; when
 * scrolling ends, the panel hides again and the new good is put on.
 */
using Character;
using Localization;
using UnityEngine;
using Zenject;
using TMPro;

namespace Gameplay
{
    public class ShopGoodsPageClothes : ShopGoodsPage
    {
        #region EVENTS

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
        public event System.Action OnPartnerModeChanged = () => { };
        #endregion

        #region FIELDS

        [SerializeField]
        private Transform _characterParent;

        [SerializeField]
        private GameObject _partnerModeObj;

        [SerializeField]
        private RuntimeAnimatorController _maleAnimatorController;
        [SerializeField]
        private RuntimeAnimatorController _femaleAnimatorController;

        [SerializeField]
        private TextMeshPro _modeButtonLabel;

        private CharacterLoader _maleCharacterLoader;
        private CharacterLoader _femaleCharacterLoader;

        private CharacterLoader _currentCharacterLoader;

        [Inject]
        private readonly DiContainer _diContainer;
        [Inject]
        private readonly ILocalizationController _localizationController;
        [Inject]
        private readonly UserData.PersonLookFactory _personLookFactory;
        [Inject]
        private readonly UserData.UserPersonalityService _userPersonalityService;

        [Inject]
        private readonly GameplaySceneController _gameplaySceneController;
        #endregion

        #region PROPERTIES

        private UserData.PersonLook CurrentLook => IsPartnerMode ? _userPersonalityService.UserPartnerPerson.PersonLook : _userPersonalityService.UserPerson.PersonLook;

        public Sex CurrentSex => IsPartnerMode ? _userPersonalityService.UserPartnerPerson.Sex : _userPersonalityService.UserPerson.Sex;

        public bool IsPartnerMode { get; private set; }
        #endregion

        public override void Init()
        {
            _maleCharacterLoader = LoadCharacter(Sex.Male);
            _femaleCharacterLoader = LoadCharacter(Sex.Female);

            base.Init();
        }

        public void SwitchPartnerMode()
        {
            IsPartnerMode = !IsPartnerMode;
            Refresh();
        }

        private void Refresh()
        {
            // The label names the mode a press switches to: in partner mode it offers Myself,
            // otherwise Partner.
            _modeButtonLabel.text = _localizationController.GetText(IsPartnerMode ? "Shop.Mode.Myself" : "Shop.Mode.Partner");

            // Only one loader is visible at a time; the old one is hidden before the one matching
            // the current sex is picked.
            if (_currentCharacterLoader != null)
                _currentCharacterLoader.gameObject.SetActive(false);

            _currentCharacterLoader = CurrentSex == Sex.Male ? _maleCharacterLoader : _femaleCharacterLoader;
            _currentCharacterLoader.Load(CurrentLook);
            _currentCharacterLoader.gameObject.SetActive(true);

            // The mode toggle appears only once a partner person has been created.
            _partnerModeObj.SetActive(_userPersonalityService.IsPartnerPersonCreated);

            // The panel is hidden because the character now wears the selected good.
            _shopScroll.CurrentPanel.gameObject.SetActive(false);
            _currentCharacterLoader.SetClothes(_shopScroll.CurrentPanel.ShopGood.Id);

            OnPartnerModeChanged();
        }

        protected override void OnShow(object[] args)
        {
            // Each show starts in user mode. Refresh comes after base OnShow because it reads the
            // panel the scroll has moved to.
            IsPartnerMode = false;
            base.OnShow(args);

            Refresh();
        }

        protected override void OnHide()
        {
            base.OnHide();

            // Restores the panel that was hidden while its clothes were shown on the character.
            _shopScroll.CurrentPanel.gameObject.SetActive(true);
        }

        protected override void StartScrollHandler()
        {
            base.StartScrollHandler();
            _shopScroll.CurrentPanel.gameObject.SetActive(true);
            _currentCharacterLoader.DisableClothes();
        }

        protected override void EndScrollHandler()
        {
            base.EndScrollHandler();
            _shopScroll.CurrentPanel.gameObject.SetActive(false);
            _currentCharacterLoader.SetClothes(_shopScroll.CurrentPanel.ShopGood.Id);
        }

        private CharacterLoader LoadCharacter(Sex sex)
        {
            var prefab = _personLookFactory.GetCharacterPrefab(sex);
            var characterLoader = _diContainer.InstantiatePrefabForComponent<CharacterLoader>(prefab);
            // The preview is moved to the UI layer, parented at the origin with unit scale, and
            // given the animator for its sex.
            characterLoader.gameObject.SetLayerRecursively(LayerMask.NameToLayer("UI"));
            characterLoader.transform.SetParent(_characterParent);
            characterLoader.transform.localPosition = Vector3.zero;
            characterLoader.transform.localScale = Vector3.one;

            characterLoader.IsGoodsPurchasedHandler = false;
            characterLoader.Animator.runtimeAnimatorController = sex == Sex.Male ? _maleAnimatorController : _femaleAnimatorController;
            // Loaders start hidden; Refresh shows the one it needs.
            characterLoader.gameObject.SetActive(false);

            characterLoader.AutoRefreshClothes = false;

            return characterLoader;
        }
    }
}
