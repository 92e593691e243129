/*
 * Keeps one transport object in the world that matches the equipped transport id. Each transport
 * change destroys the old instance, loads a new one from resources by id, names it after the id
 * and places it at the current house's waypoint of the same name. A transport purchase arms a
 * scale pulse that plays when the shop congratulations popup closes.
 */
using System.Linq;
using UnityEngine;
using UserData;
using Zenject;
using DG.Tweening;

namespace Gameplay
{
    public class GameplayTransport : AbstractHousePlacedObject
    {
        private const string TransportFormat = "World/Transports/{0}";

        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly UserWalletService _userWalletService;
        [Inject]
        private readonly UserEquipmentService _userEquipmentService;
        
        private Transform _currentTransport;
        private bool _needPulse;

        protected override void OnEnable()
        {
            base.OnEnable();
            _userEquipmentService.OnTransportChanged += Refresh;
            _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
            _popupManager.OnPopupClose += PopupCloseHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _userEquipmentService.OnTransportChanged -= Refresh;
            _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
            _popupManager.OnPopupClose -= PopupCloseHandler;
        }

        private void Start()
        {
            Refresh();
        }

        private void Refresh()
        {
            var transportId = _userEquipmentService.TransportId;
            if (string.IsNullOrEmpty(transportId))
            {
                return;
            }

            if (_currentTransport != null)
            {
                Destroy(_currentTransport.gameObject);
            }
            _currentTransport = Instantiate(Resources.Load<Transform>(string.Format(TransportFormat, transportId)));
            // RefreshPos finds the waypoint by this name, so the name must be set before
            // positioning.
            _currentTransport.name = transportId;
            _currentTransport.SetParent(_gameplayWorld.transform);
            RefreshPos();
        }

        private void RefreshPos()
        {
            if (_currentTransport == null || _gameplayWorld.CurrentHouse == null)
            {
                return;
            }

            // A house without a waypoint named after this transport leaves the object where it is.
            var transportPos = _gameplayWorld.CurrentHouse.TransportWps.FirstOrDefault(a => a.name == _currentTransport.name);
            if (transportPos == null)
            {
                return;
            }
            
            _currentTransport.position = transportPos.position;
            _currentTransport.localScale = transportPos.localScale;
        }

        protected override void WorldRefreshHandler()
        {
            RefreshPos();
        }

        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            if (shopGoodsType != ShopGoodsType.Transport)
            {
                return;
            }

            _needPulse = true;
        }

        /// <summary>
        /// Only the congratulations popup plays the pulse; any other popup closing leaves the flag
        /// armed.
        /// </summary>
        private void PopupCloseHandler(PopupId popupId)
        {
            if (popupId != PopupId.ShopCongratulations || !_needPulse)
            {
                return;
            }

            _needPulse = false;
            // Grows to 1.1 and back twice over two seconds, ending at the starting scale.
            _currentTransport.DOScale(Vector3.one * 1.1f, 0.5f).SetEase(Ease.Linear).SetLoops(4, LoopType.Yoyo);
        }
    }
}
