/*
 * Temporarily moves GameObjects onto tutorial layers and later restores the layer each one had
 * before. A list stores one record per object with its original layer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tutorial
{
    public class TutorialGameObjectLayerData
    {
        public TutorialGameObjectLayerData(GameObject gameObject)
        {
            GameObject = gameObject;
            CachedLayerId = gameObject.layer;
        }

        public GameObject GameObject { get; }
        public int CachedLayerId { get; }
    }

    public class TutorialLayersController
    {
        private const int VisibleLayerId = 14;
        private const int ClickableLayerId = 15;

        private readonly List<TutorialGameObjectLayerData> _gameObjectLayerDatas = new List<TutorialGameObjectLayerData>();
        private void CacheLayer(GameObject gameObject)
        {
            // Records the original layer only once. Objects already on a tutorial layer are not
            // recorded, so an object that starts on VisibleLayerId or ClickableLayerId is never
            // restored by Hide.
            if (gameObject.layer == VisibleLayerId || gameObject.layer == ClickableLayerId || _gameObjectLayerDatas.Any(a => a.GameObject == gameObject)) return;
            _gameObjectLayerDatas.Add(new TutorialGameObjectLayerData(gameObject));
        }

        public void SetVisible(GameObject gameObject)
        {
            CacheLayer(gameObject);
            // Calling SetVisible and then SetClickable on the same object keeps the first cached
            // layer. Hide still restores the pre-tutorial layer.
            gameObject.SetLayerRecursively(VisibleLayerId);
        }

        public void SetClickable(GameObject gameObject)
        {
            CacheLayer(gameObject);
            gameObject.SetLayerRecursively(ClickableLayerId);
        }

        public void Hide(GameObject gameObject)
        {
            var data = _gameObjectLayerDatas.FirstOrDefault(a => a.GameObject == gameObject);
            // Objects never cached are left unchanged.
            if (data == null) return;
            // Restores the one cached layer with the recursive setter, then drops the record so
            // the object can be cached again later.
            gameObject.SetLayerRecursively(data.CachedLayerId);
            _gameObjectLayerDatas.Remove(data);
        }
    }
}
