/*
 * Info block beside the shop scroll that shows the title, bonuses and buy button for one good.
 * Refresh fills each part and shows bonuses only for in-app goods. Show and Hide tween one shared
 * scale for the title, bonus view and button to 1 or 0 over 0.2 s.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopGoodsInfo : MonoBehaviour
    {
        #region FIELDS

        [SerializeField]
        private ShopGoodsTitleView _titleView;

        [SerializeField]
        private ShopGoodsBonusView _bonusView;

        [SerializeField]
        private ShopGoodButton _shopGoodButton;

        [Inject]
        private readonly DiContainer _diContainer;

        private float _scale;

        private Tween _scaleTween;
        #endregion

        #region METHODS

        public void Refresh(GameSettings.ShopGood shopGood)
        {
            if(shopGood.ShopGoodsPurchaseType == ShopGoodsPurchaseType.inapp)
            {
                _bonusView.gameObject.SetActive(true);
                _bonusView.Refresh(shopGood);
            }
            else
            {
                _bonusView.gameObject.SetActive(false);
            }

            _titleView.Refresh(shopGood);
            _shopGoodButton.SetGoods(shopGood);
        }

        public void Show()
        {
            SetScale(1f, Ease.OutBack);
        }

        public void Hide()
        {
            SetScale(0f, Ease.InBack);
        }

        private void SetScale(float scale, Ease ease)
        {
            // Killing the running tween first lets a new Show or Hide interrupt the old one,
            // continuing from the current scale.
            if (_scaleTween != null)
                _scaleTween.Kill();

            // The tween reads _scale and writes through the single-argument overload, so each step
            // rescales all three views; on completion the stored tween reference is cleared.
            _scaleTween = DOTween.To(() => _scale, SetScale, scale, 0.2f).SetEase(ease).OnComplete(() => _scaleTween = null);
        }

        private void SetScale(float scale)
        {
            _scale = scale;
            _titleView.transform.localScale = new Vector3(_scale, _scale, _scale);
            _bonusView.transform.localScale = new Vector3(_scale, _scale, _scale);
            _shopGoodButton.transform.localScale = new Vector3(_scale, _scale, _scale);
        }
        #endregion
    }
}
