/*
 * Title strip for a shop good: a localized class title, a VIP or non-VIP marker chosen by purchase
 * type, and a class level number in the non-VIP label. Two side objects sit either side of the
 * title at half its rendered width plus 0.22. Their positions are computed at the end of the frame
 * so the text has been laid out.
 */
using System.Collections.Generic;
using System.Collections;
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopGoodsTitleView : MonoBehaviour
    {
        private const string TitleFormat = "Shop.{0}.Class.{1}";

        private const float SideObjOffset = 0.22f;

        #region FIELDS

        [Inject]
        private readonly ILocalizationController _localizationController;

        [SerializeField]
        private TextMeshPro _titleLabel;

        [SerializeField]
        private Transform _leftSideObj;
        [SerializeField]
        private Transform _rigthSideObj;

        [SerializeField]
        private GameObject _nonVip;
        [SerializeField]
        private TextMeshPro _nonVipLabel;

        [SerializeField]
        private GameObject _vip;
        #endregion

        #region UNITY

        private void OnEnable()
        {
            StartCoroutine(RefreshSideObjsCoroutine());
        }

        #endregion

        #region METHODS

        public void Refresh(
            GameSettings.ShopGood shopGood
        )
        {
            _titleLabel.text = _localizationController
                .GetText(string.Format(TitleFormat ,shopGood.GoodsType.ToString(), shopGood.GoodClass.ToString()));

            _nonVip.SetActive(shopGood.ShopGoodsPurchaseType == ShopGoodsPurchaseType.ingame);
            _vip.SetActive(shopGood.ShopGoodsPurchaseType == ShopGoodsPurchaseType.inapp);

            // Pets and goods with a class level of 0 or less show no number; level 3 shows №3.
            _nonVipLabel.text = shopGood.GoodsType == ShopGoodsType.Pet ||
                shopGood.GoodClassLevel <= 0 ? 
                string.Empty : $"№{shopGood.GoodClassLevel}";
            _nonVipLabel.fontSize = _titleLabel.fontSize;

            // A coroutine can't start on an inactive object, so in that case OnEnable repositions
            // the side objects later.
            if(gameObject.active)
                StartCoroutine(RefreshSideObjsCoroutine());
        }

        private IEnumerator RefreshSideObjsCoroutine()
        {
            yield return new WaitForEndOfFrame();
            // For example, a title 3 units wide puts the side objects at ±1.72.
            var offset = _titleLabel.renderedWidth / 2 + SideObjOffset;
            _leftSideObj.localPosition = new Vector3(-offset, 0, 0);
            _rigthSideObj.localPosition = new Vector3(offset, 0, 0);
        }

        #endregion
    }
}
