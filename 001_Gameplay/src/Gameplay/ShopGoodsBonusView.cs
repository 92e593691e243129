/*
 * Shows one or two localized bonus lines for an in-app shop good, then lines up its children
 * horizontally. Keys follow the Shop.{type}.{product}.DescN pattern, built from the goods type and
 * in-app product. The first line is always set; the second is shown only when its key exists.
 */
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopGoodsBonusView : MonoBehaviour
    {
        private const string Bonus1Format = "Shop.{0}.{1}.Desc1";
        private const string Bonus2Format = "Shop.{0}.{1}.Desc2";

        private const float BonusesOffset = 5.1f;

        [SerializeField]
        private TextMeshPro _bonus1Text;

        [SerializeField]
        private GameObject _bonus2Obj;
        [SerializeField]
        private TextMeshPro _bonus2Text;

        [Inject]
        private readonly ILocalizationController _localizationController;

        #region METHODS

        public void Refresh(
            GameSettings.ShopGood shopGood
        )
        {
            RefreshBonus1(shopGood);
            RefreshBonus2(shopGood);

            // Runs after both lines are set, so the alignment sees the second line's final active
            // state and text.
            transform.AlignChildsByX(BonusesOffset, true);
        }

        private void RefreshBonus1(
            GameSettings.ShopGood shopGood
        )
        {
            _bonus1Text.text = _localizationController
                .GetText(string.Format(Bonus1Format, shopGood.GoodsType.ToString(), shopGood.InAppProduct.ToString()));
        }

        private void RefreshBonus2(
            GameSettings.ShopGood shopGood
        )
        {
            var key = string.Format(Bonus2Format, shopGood.GoodsType.ToString(), shopGood.InAppProduct.ToString());

            // Desc2 is optional per product; a missing key hides its object instead of showing a
            // lookup result.
            if (_localizationController.HasText(key))
            {
                _bonus2Obj.SetActive(true);
                _bonus2Text.text = _localizationController.GetText(key);
            }
            else
            {
                _bonus2Obj.SetActive(false);
            }
        }

        #endregion
    }
}
