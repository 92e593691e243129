/*
 * Clothes shop panel that shows either a male or a female suit object, matching the sex of whoever
 * the clothes page is dressing: the user or the partner. It finds that page in the scene on first
 * enable, caches it, and redraws on each partner-mode change and on enable and disable.
 */
using Localization;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopClothesPagePanel : ShopGoodsPagePanel
    {
        [SerializeField]
        private GameObject _maleSuit;
        [SerializeField]
        private GameObject _femaleSuit;

        [Inject]
        private readonly UserData.UserPersonalityService _userPersonalityService;

        #region PROPERTIES

        private ShopGoodsPageClothes _shopGoodsPageClothes;
        #endregion

        #region UNITY

        private void OnEnable()
        {
            if (_shopGoodsPageClothes == null)
                _shopGoodsPageClothes = FindObjectOfType<ShopGoodsPageClothes>();

            // With no clothes page in the scene, the panel does nothing and both suits keep their
            // last state.
            if (_shopGoodsPageClothes == null)
                return;

            _shopGoodsPageClothes.OnPartnerModeChanged += Refresh;
            Refresh();
        }

        private void OnDisable()
        {
            if (_shopGoodsPageClothes == null)
                return;

            _shopGoodsPageClothes.OnPartnerModeChanged -= Refresh;
            Refresh();
        }

        #endregion

        #region METHODS

        private void Refresh()
        {
            _maleSuit.SetActive(_shopGoodsPageClothes.CurrentSex == Sex.Male);
            _femaleSuit.SetActive(_shopGoodsPageClothes.CurrentSex == Sex.Female);
        }

        #endregion
    }
}
