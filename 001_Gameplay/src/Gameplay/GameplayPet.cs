/*
 * Keeps one pet object in the world that matches the equipped pet id. On start and on every pet
 * change, the old instance is destroyed and a new one is loaded from resources by id, parented to
 * the gameplay world and moved to the current house's pet waypoint. World refreshes only
 * reposition the pet. A pet purchase arms a one-time scale pulse that plays on the next rebuild.
 */
using UnityEngine;
using UserData;
using Zenject;
using DG.Tweening;

namespace Gameplay
{
    public class GameplayPet : AbstractHousePlacedObject
    {
        private const string PetFormat = "World/Pets/{0}";

        [Inject]
        private readonly UserWalletService _userWalletService;
        [Inject]
        private readonly UserEquipmentService _userEquipmentService;

        private Transform _currentPet;
        private bool _needPulse;

        protected override void OnEnable()
        {
            base.OnEnable();
            _userEquipmentService.OnPetChanged += Refresh;
            _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _userEquipmentService.OnPetChanged -= Refresh;
            _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
        }

        private void Start()
        {
            Refresh();
        }

        private void Refresh()
        {
            var petId = _userEquipmentService.PetId;
            // An empty id leaves any existing pet in place rather than removing it.
            if (string.IsNullOrEmpty(petId))
            {
                return;
            }

            if (_currentPet != null)
            {
                Destroy(_currentPet.gameObject);
            }
            _currentPet = Instantiate(Resources.Load<Transform>(string.Format(PetFormat, petId)));
            _currentPet.name = petId;
            _currentPet.SetParent(_gameplayWorld.transform);
            if (_needPulse)
            {
                _needPulse = false;
                // Four yoyo loops of 0.5 s each last two seconds, and an even count ends back at
                // the starting scale.
                _currentPet.DOScale(Vector3.one * 1.1f, 0.5f).SetEase(Ease.Linear).SetLoops(4, LoopType.Yoyo);
            }
            RefreshPos();
        }

        /// <summary>
        /// Needs both a pet and a house; copies the waypoint's world position and its local scale.
        /// </summary>
        private void RefreshPos()
        {
            if (_currentPet == null || _gameplayWorld.CurrentHouse == null)
            {
                return;
            }

            _currentPet.position = _gameplayWorld.CurrentHouse.PetWp.position;
            _currentPet.localScale = _gameplayWorld.CurrentHouse.PetWp.localScale;
        }

        protected override void WorldRefreshHandler()
        {
            RefreshPos();
        }

        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            if (shopGoodsType != ShopGoodsType.Pet)
            {
                return;
            }

            _needPulse = true;
        }
    }
}
