/*
 * Holds the scene anchors for one spawned house prefab: waypoints for the character, partner, pet
 * and transport, plus the trolley object. Init links the instance to the shop good whose Id
 * matches the house id. The world uses this both to swap houses and to toggle the trolley.
 */
using GameSettings;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class GameplayHouse : MonoBehaviour
    {
        #region Zenject

        [Inject]
        private readonly GameSettings.Settings _settings;

        #endregion

        #region SerializeField

        [SerializeField]
        private Transform _characterWp;
        [SerializeField]
        private Transform _partnerWp;
        [SerializeField]
        private Transform _petWp;
        [SerializeField]
        private GameObject _trolley;

        /// <summary>
        /// Serialized list of transport waypoints, exposed as-is so callers see the same list
        /// instance.
        /// </summary>
        [SerializeField]
        private List<Transform> _transportWps = new List<Transform>();

        #endregion

        #region Propeties

        /// <summary>
        /// Stays null until Init runs, and stays null if no shop good has the given id.
        /// </summary>
        public ShopGood ShopGood { get; private set; }

        public Transform CharacterWp => _characterWp;

        public Transform PartnerWp => _partnerWp;

        public List<Transform> TransportWps => _transportWps;

        public Transform PetWp => _petWp;

        public GameObject Trolley => _trolley;

        #endregion

        #region GameplayHouse

        public void Init(string id)
        {
            // FirstOrDefault takes the first good with a matching Id, so duplicate ids resolve to
            // the earliest entry in settings.
            ShopGood = _settings.ShopGoodsSettings.Goods.FirstOrDefault(a => a.Id == id);
        }
        #endregion
    }
}
