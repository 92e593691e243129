/*
 * Buy-or-equip button for one shop good, set through SetGoods. Refresh picks the look: a purchased
 * good shows Equip, or a disabled gray Equiped when it is worn by the user (or, in partner mode,
 * by the partner). An unpurchased in-app good shows the store's localized price. Any other good
 * shows the discounted coin price and sale badge, with a green or gray sprite depending on
 * affordability. ButtonAction follows the same split to equip, start an in-app purchase or spend
 * coins. Equipment, partner-mode and money events keep the look current while the button is
 * enabled.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopGoodButton : AbstractButton
    {
        #region FIELDS

        [SerializeField]
        private tk2dBaseSprite _buttonSprite;
        [SerializeField]
        private TextMeshPro _buttonLabel;

        [SerializeField]
        private GameObject _ingamePriceObj;
        [SerializeField]
        private TextMeshPro _ingamePriceLabel;

        [SerializeField]
        private GameObject _saleObject;
        [SerializeField]
        private TextMeshPro _saleValueLabel;

        [SerializeField]
        private ShopGoodsPageClothes _shopGoodsPageClothes;

        private GameSettings.ShopGood _shopGood;

        [Inject]
        private readonly InAppPurchasing.InAppController _inAppController;
        [Inject]
        private readonly InAppPurchasing.InAppDictionary _inAppDictionary;
        [Inject]
        private readonly Localization.ILocalizationController _localizationController;
        [Inject]
        private readonly UserData.UserWalletService _userWalletService;
        [Inject]
        private readonly UserEquipmentService _userEquipmentService;
        [Inject]
        private readonly PopupManager _popupManager;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Discounted coin price rounded to an integer: a base price of 250 with a sale value of
        /// 0.2 gives 250 × 0.8 = 200.
        /// </summary>
        private int Price => Mathf.RoundToInt(_shopGood.Price * (1 - _userWalletService.ShopGoodsSaleValue));

        /// <summary>
        /// Partner mode is only possible when a clothes page is assigned; buttons on other pages
        /// always treat the good as the user's.
        /// </summary>
        private bool _isPatnerMode => _shopGoodsPageClothes != null && _shopGoodsPageClothes.IsPartnerMode;
        #endregion

        #region METHODS

        protected override void OnEnable()
        {
            base.OnEnable();

            _userEquipmentService.OnClothesChanged += Refresh;
            _userEquipmentService.OnTransportChanged += Refresh;
            _userEquipmentService.OnHouseChanged += Refresh;
            _userEquipmentService.OnPetChanged += Refresh;
            _userEquipmentService.OnPartnerClothesChanged += Refresh;
            if (_shopGoodsPageClothes != null)
                _shopGoodsPageClothes.OnPartnerModeChanged += Refresh;
            _userWalletService.OnMoneyValueChanged += MoneyValueChangedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userEquipmentService.OnClothesChanged -= Refresh;
            _userEquipmentService.OnTransportChanged -= Refresh;
            _userEquipmentService.OnHouseChanged -= Refresh;
            _userEquipmentService.OnPetChanged -= Refresh;
            _userEquipmentService.OnPartnerClothesChanged -= Refresh;
            if (_shopGoodsPageClothes != null)
                _shopGoodsPageClothes.OnPartnerModeChanged -= Refresh;
            _userWalletService.OnMoneyValueChanged -= MoneyValueChangedHandler;
        }

        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            if (_shopGood.GoodsType != shopGoodsType || _shopGood.Id != id)
                return;

            Refresh();
        }

        private void MoneyValueChangedHandler()
        {
            // Only coin-priced goods depend on the balance; in-app prices and equip states don't
            // change with money.
            if (_shopGood.ShopGoodsPurchaseType != ShopGoodsPurchaseType.ingame)
                return;

            Refresh();
        }

        /// <summary>
        /// Stores the good and redraws at once; every handler and Refresh read this stored good.
        /// </summary>
        public void SetGoods(GameSettings.ShopGood shopGood)
        {
            _shopGood = shopGood;
            Refresh();
        }

        private void Refresh()
        {
            if (_userWalletService.IsGoodsPurchased(_shopGood.Id))
            {
                _saleObject.SetActive(false);
                _ingamePriceObj.SetActive(false);

                // The equipped check follows the mode: the partner's equipment in partner mode,
                // the user's otherwise.
                if ((!_isPatnerMode && _userEquipmentService.IsEquiped(_shopGood.Id)) ||
                    (_isPatnerMode && _userEquipmentService.IsPartnerEquiped(_shopGood.Id)))
                {
                    // Turning off the collider blocks clicks on an item that is already equipped.
                    Collider.enabled = false;
                    _buttonSprite.SetSprite("buttonGray");
                    _buttonLabel.text = _localizationController.GetText("Shop.Equiped");
                }
                else
                {
                    Collider.enabled = true;
                    _buttonSprite.SetSprite("buttonGreen");
                    _buttonLabel.text = _localizationController.GetText("Shop.Equip");
                }
            }
            else
            {
                Collider.enabled = true;

                switch (_shopGood.ShopGoodsPurchaseType)
                {
                    case ShopGoodsPurchaseType.inapp:
                        {
                            _saleObject.SetActive(false);
                            _buttonLabel.text = _inAppDictionary.GetObject(_shopGood.InAppProduct).PricesData.LocalizedPriceString;
                            _buttonSprite.SetSprite("buttonLilac");
                            _ingamePriceObj.SetActive(false);
                            break;
                        }

                    default:
                        {
                            // Sale value is a fraction, so 0.15 shows as 15%; the badge appears
                            // only when the value is above zero.
                            _saleObject.SetActive(_userWalletService.ShopGoodsSaleValue > 0);
                            _saleValueLabel.text = $"{Mathf.RoundToInt(_userWalletService.ShopGoodsSaleValue * 100).ToString()}%";
                            _buttonLabel.text = string.Empty;
                            // The sprite only signals affordability; the collider stays on so a
                            // short balance still reaches the not-enough-money popup.
                            _buttonSprite.SetSprite(_userWalletService.Money >= Price ? "buttonGreen" : "buttonGray");
                            _ingamePriceObj.SetActive(true);
                            _ingamePriceLabel.text = Price.ToString();
                            break;
                        }
                }
            }
        }

        protected override void ButtonAction()
        {
            if (_userWalletService.IsGoodsPurchased(_shopGood.Id))
            {
                // In partner mode, an unworn good goes on the partner. Otherwise, including when
                // the partner already wears it, the good goes on the user if the user isn't
                // wearing it.
                if (_isPatnerMode && !_userEquipmentService.IsPartnerEquiped(_shopGood.Id))
                {
                    _userEquipmentService.EquipPartnerClothes(_shopGood.Id);
                }
                else if (!_userEquipmentService.IsEquiped(_shopGood.Id))
                {
                    _userEquipmentService.Equip(_shopGood.GoodsType, _shopGood.Id);
                }
            }
            else
            {
                if (_shopGood.ShopGoodsPurchaseType == ShopGoodsPurchaseType.inapp)
                {
                    // Only starts the store purchase, with no callback; the button's look changes
                    // later only through its subscribed events.
                    _inAppController.PurchaseProduct(_shopGood.InAppProduct, null);
                }
                else
                {
                    if (_userWalletService.Money >= Price)
                    {
                        // Coins are deducted before the good is recorded as purchased, and the
                        // call passes whether it was bought in partner mode.
                        _userWalletService.Money -= Price;
                        _userWalletService.PurchasingGoods(_shopGood.GoodsType, _shopGood.Id, _isPatnerMode);
                    }
                    else
                    {
                        _popupManager.ShowPopup(PopupId.NotEnoughMoney);
                    }
                }
            }
        }
        #endregion
    }
}
