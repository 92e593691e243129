/*
 * Shop panel component that only carries the good it was initialized with, which the page and
 * scroll read back.
 */
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ShopGoodsPagePanel : MonoBehaviour
    {
        #region PROPERTIES

        public GameSettings.ShopGood ShopGood { get; private set; }
        #endregion

        public void Init(GameSettings.ShopGood shopGood)
        {
            ShopGood = shopGood;
        }
    }
}
