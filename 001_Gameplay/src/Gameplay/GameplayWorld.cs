/*
 * Keeps the one house prefab matching the player's equipped house id loaded under a parent
 * transform. On Start and on every house change, it replaces the old instance only when the id
 * differs. It then sets the trolley's visibility from the Relations activity level and raises
 * OnRefresh so house-placed objects can re-attach. Relations level-ups update only the trolley.
 */
using System;
using Zenject;
using UnityEngine;
using UserData;

namespace Gameplay
{
    public class GameplayWorld : MonoBehaviour
    {
        /// <summary>
        /// Resources path for a house prefab; {0} is the equipped house id, so id "X" loads
        /// "World/Houses/X".
        /// </summary>
        private const string HouseFormat = "World/Houses/{0}";

        #region Events

        /// <summary>
        /// Starting with an empty delegate lets Refresh invoke the event without a null check when
        /// nobody is subscribed.
        /// </summary>
        public event Action OnRefresh = () => { };

        #endregion

        #region Zenject

        [Inject]
        private readonly DiContainer _diContainer;
        [Inject]
        private readonly UserEquipmentService _userEquipmentService;
        [Inject]
        private readonly UserActivitiesService _userActivitiesService;

        #endregion

        #region SerializeField

        [SerializeField]
        private Transform _houseParent;

        #endregion

        #region Propeties

        /// <summary>
        /// The house instance currently shown; null until the first Refresh in Start.
        /// </summary>
        public GameplayHouse CurrentHouse { get; private set; }

        #endregion

        #region MonoBehaviour

        private void OnEnable()
        {
            _userActivitiesService.OnLevelUp += ActivityLevelUpHandler;
            _userEquipmentService.OnHouseChanged += Refresh;
        }

        private void OnDisable()
        {
            _userActivitiesService.OnLevelUp -= ActivityLevelUpHandler;
            _userEquipmentService.OnHouseChanged -= Refresh;
        }

        private void Start()
        {
            Refresh();
        }

        #endregion

        #region GameplayWorld

        private void ActivityLevelUpHandler(UserActivityType userActivityType)
        {
            // Only the Relations level affects the trolley, so other level-ups are ignored.
            if (userActivityType != UserActivityType.Relations)
            {
                return;
            }

            RefreshTrolley();
        }

        private void Refresh()
        {
            var id = _userEquipmentService.HouseId;

            // Nothing is rebuilt, and OnRefresh is not raised, when the equipped house is already
            // the one shown.
            if (CurrentHouse != null && CurrentHouse.ShopGood.Id == id)
                return;

            if (CurrentHouse != null && CurrentHouse.ShopGood.Id != id)
            {
                // Unity's Destroy is deferred to the end of the frame, so for that frame the old
                // house still exists alongside the new one.
                Destroy(CurrentHouse.gameObject);
            }

            var path = string.Format(HouseFormat, id);
            // Instantiating through the DiContainer lets Zenject inject the new house and its
            // children, which GameplayHouse needs for its settings.
            CurrentHouse = _diContainer.InstantiatePrefabResourceForComponent<GameplayHouse>(path);
            // After re-parenting, local position and scale are reset so the house sits exactly at
            // the parent's origin at unit scale.
            CurrentHouse.transform.SetParent(_houseParent);
            CurrentHouse.transform.localPosition = Vector3.zero;
            CurrentHouse.transform.localScale = Vector3.one;
            CurrentHouse.Init(id);

            // The trolley is updated before OnRefresh, so listeners see the new house in its final
            // state.
            RefreshTrolley();
            OnRefresh();
        }

        private void RefreshTrolley()
        {
            // Shown only when the Relations level is greater than 4: level 5 shows the trolley,
            // level 4 hides it.
            CurrentHouse.Trolley.SetActive(_userActivitiesService.GetActivityLevel(UserActivityType.Relations) > 4);
        }
        #endregion
    }
}
