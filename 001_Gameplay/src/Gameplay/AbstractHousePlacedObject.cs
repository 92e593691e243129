/*
 * Components placed in the house derive from this base. While enabled, each one listens to the
 * world's refresh event, so a subclass can react whenever the world swaps in a new house.
 * Subclasses supply WorldRefreshHandler.
 */
using Zenject;
using UnityEngine;

namespace Gameplay
{
    public abstract class AbstractHousePlacedObject : MonoBehaviour
    {
        [Inject]
        protected readonly GameplayWorld _gameplayWorld;

        #region MonoBehaviour

        protected virtual void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler off the
            // event while the object is inactive.
            _gameplayWorld.OnRefresh += WorldRefreshHandler;
        }

        protected virtual void OnDisable()
        {
            _gameplayWorld.OnRefresh -= WorldRefreshHandler;
        }
        #endregion

        #region AbstractHousePlacedObject

        protected abstract void WorldRefreshHandler();

        #endregion
    }
}
