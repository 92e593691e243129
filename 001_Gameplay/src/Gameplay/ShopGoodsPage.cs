/*
 * Shop page for one goods type. Init builds a panel from a resource prefab for every good of that
 * type and adds it to the scroll. On show, the page scrolls to the id passed as the first
 * argument, or else to the wallet's best not-bought good, and fills the info view. While the page
 * is shown, scroll start hides the info and scroll end refreshes and shows it for the panel now in
 * view.
 */
using System.Linq;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopGoodsPage : AbstractScreenPage
    {
        private const string ResourcesFormatString = "ShopGoods/{0}/{1}";

        #region FIELDS

        [SerializeField]
        protected ShopScroll _shopScroll;

        [SerializeField]
        private Transform _panelParent;
        [SerializeField]
        private float _panelOffsetY;

        [SerializeField]
        private ShopGoodsType _goodsType;

        [SerializeField]
        private ShopGoodsInfo _goodsInfo;

        [Inject]
        private readonly UserData.UserWalletService _userWalletService;

        private DG.Tweening.Tween _buttonTween;
        #endregion

        #region PROPERTIES

        /// <summary>
        /// The page id is the ScreenShopPageId value whose name equals the goods type name, or -1
        /// when no such name exists.
        /// </summary>
        public override int PageId => System.Enum.IsDefined(typeof(ScreenShopPageId), _goodsType.ToString())
            ? (int)System.Enum.Parse(typeof(ScreenShopPageId), _goodsType.ToString())
            : -1;
        #endregion

        protected override void OnShow(object[] args)
        {
            base.OnShow(args);

            _shopScroll.OnStartScroll += StartScrollHandler;
            _shopScroll.OnEndScroll += EndScrollHandler;

            // A first argument that is not a string becomes null through the as cast.
            var id = args.Length > 0 ? args[0] as string : _userWalletService.BestNotBoughtGoods(_goodsType);
            _shopScroll.MoveToPos(id);

            RefreshInfoView();
        }

        protected override void OnHide()
        {
            base.OnHide();

            _shopScroll.OnStartScroll -= StartScrollHandler;
            _shopScroll.OnEndScroll -= EndScrollHandler;
        }

        private void RefreshInfoView()
        {
            _goodsInfo.Refresh(_shopScroll.CurrentPanel.ShopGood);
        }

        protected virtual void StartScrollHandler()
        {
            _goodsInfo.Hide();
        }

        protected virtual void EndScrollHandler()
        {
            RefreshInfoView();
            _goodsInfo.Show();
        }

        public override void Init()
        {
            foreach (var good in _settings.ShopGoodsSettings.Goods.Where(a=>a.GoodsType == _goodsType))
            {
                // Prefabs are loaded from Resources by path: ShopGoods, then the type name, then
                // the good id.
                var panel = _diContainer.InstantiatePrefabResourceForComponent<ShopGoodsPagePanel>(string.Format(ResourcesFormatString, _goodsType.ToString(), good.Id));
                panel.transform.SetParent(_panelParent);
                panel.transform.localPosition = new Vector3(0, _panelOffsetY, 0);
                panel.Init(good);
                _shopScroll.AddItem(panel);
            }

            _shopScroll.UpdateScrollArea();
        }
    }
}
