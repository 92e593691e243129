/*
 * Congratulates the user on a purchased shop good. Zenject injection sets the localized
 * description, builds a preview and plays a purchase sound. It also shows one of two buttons
 * depending on whether the user has already shared on Facebook. Sharing checks the connection,
 * logs in if needed and shares the good; a completed share refreshes the buttons. Hiding may play
 * a second sound once the base hide finishes.
 */
using Character;
using Facebook;
using GameSettings;
using Localization;
using Popups;
using System;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Popups
{
    public class ShopCongratulationsPopup : PopupScreenWindow
    {
        /// <summary>
        /// The goods type name is appended, e.g. Transport gives
        /// "Popup.ShopCongratulations.Desc.Transport".
        /// </summary>
        private const string DescriptionTextFormat = "Popup.ShopCongratulations.Desc.{0}";
        /// <summary>
        /// Resources path from type and id, e.g. type Transport and id 3 give
        /// "ShopGoods/Transport/3".
        /// </summary>
        private const string ResourcesFormatString = "ShopGoods/{0}/{1}";

        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly IInternetConnection _internetConnection;
        [Inject] private readonly ILocalizationController _localizationController;
        [Inject] private readonly FacebookService _facebookService;
        [Inject] private readonly UserSessionInfoService _userSessionInfoService;
        [Inject] private readonly UserPersonalityService _userPersonalityService;
        [Inject] private readonly PersonLookFactory _personLookFactory;
        [Inject] private readonly SoundManager _soundManager;
        [SerializeField] private GameObject _doubleButtonObj;
        [SerializeField] private GameObject _singleButtonObj;
        [SerializeField] private TextMeshPro _descriptionText;
        [SerializeField] private Transform _previewParent;
        private ShopGood _shopGood;

        [Inject]
        private void InjectionParams(ShopGood shopGood)
        {
            _descriptionText.text = _localizationController.GetText(string.Format(DescriptionTextFormat, shopGood.GoodsType.ToString()));
            if (shopGood.GoodsType == ShopGoodsType.Clothes)
                LoadClothes(shopGood);
            else
                LoadOther(shopGood);

            ButtonsRefresh();

            PlaySoundOnStart(shopGood);
            // Stored last, because the setup above uses the parameter directly; sharing and hiding
            // read this field later.
            _shopGood = shopGood;
        }

        /// <summary>
        /// Share results are listened to only while the popup is enabled.
        /// </summary>
        private void OnEnable()
        {
            _facebookService.OnShareLink += FacebookShareLinkHandler;
        }

        private void OnDisable()
        {
            _facebookService.OnShareLink -= FacebookShareLinkHandler;
        }

        private void FacebookShareLinkHandler()
        {
            ButtonsRefresh();
        }

        private void LoadClothes(ShopGood shopGood)
        {
            // The character prefab is chosen by the user's sex and instantiated through the
            // container so it receives its injections.
            var prefab = _personLookFactory.GetCharacterPrefab(_userPersonalityService.UserPerson.Sex);
            var charLoader = _diContainer.InstantiatePrefabForComponent<CharacterLoader>(prefab);

            // Puts the preview and all its children on the Popups layer, as LoadOther also does.
            charLoader.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Popups"));
            charLoader.transform.SetParent(_previewParent);
            // Sits 3.4 units below the preview parent; the user's look is loaded first, then the
            // purchased clothes item is applied.
            charLoader.transform.localPosition = Vector3.down * 3.4f;
            charLoader.transform.localScale = Vector3.one;

            charLoader.Load(_userPersonalityService.UserPerson.PersonLook);
            charLoader.SetClothes(shopGood.Id);
        }

        private void LoadOther(ShopGood shopGood)
        {
            var component = _diContainer.InstantiatePrefabResourceForComponent<Gameplay.ShopGoodsPagePanel>(string.Format(ResourcesFormatString, shopGood.GoodsType.ToString(), shopGood.Id));
            component.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Popups"));
            component.transform.SetParent(_previewParent);
            component.transform.localPosition = Vector3.zero;
            component.transform.localScale = Vector3.one;
        }

        private void ButtonsRefresh()
        {
            // Not yet shared shows the double button; already shared shows the single button.
            var shared = _userSessionInfoService.FacebookShared;
            _doubleButtonObj.SetActive(!shared);
            _singleButtonObj.SetActive(shared);
        }

        public void SharingButtonClick()
        {
            // The share or login runs inside the connection check's success action; the failure
            // action is null, and a LostInternetMessage value is also passed.
            _internetConnection.CheckConnection(() =>
                {
                    if (_facebookService.IsLoggedIn)
                    {
                        _facebookService.ShareLink(_shopGood);
                    }
                    else
                    {
                        // When logged out, sharing waits for the login result in
                        // FacebookLoginHandler.
                        _facebookService.OnLogin += FacebookLoginHandler;
                        _facebookService.Login();
                    }
                },
                null,
                LostInternetMessage.transition);
        }

        private void FacebookLoginHandler(bool result)
        {
            // A failed login shares nothing.
            if (!result)
                return;

            _facebookService.ShareLink(_shopGood);
        }

        private void PlaySoundOnStart(ShopGood good)
        {
            // Transport goods get the car-buying sound; every other type gets the default one.
            switch (good.GoodsType)
            {
                case ShopGoodsType.Transport:
                    _soundManager.PlaySfx("s_carBuying");
                    break;
                default:
                    _soundManager.PlaySfx("s_newGood_default");
                break;
            }
        }

        private void PlaySoundOnHide()
        {
            // The extra sound plays only for transport goods of level 4 or higher.
            if (_shopGood.GoodsType == ShopGoodsType.Transport && _shopGood.Level >= 4)
            {
                _soundManager.PlaySfx("s_newGood_car");
            }
        }

        protected override void OnHide(Action callback)
        {
            // The hide sound plays after the base hide completes, before the caller's callback.
            base.OnHide(() =>
            {
                PlaySoundOnHide();
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}
