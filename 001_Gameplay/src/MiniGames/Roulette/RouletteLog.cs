/*
 * Shows a row of recent roulette results, newest on the left. Each AddLog builds an entry from the
 * prefab through the container and puts it first, then a coroutine lays out the row at the end of
 * the frame and destroys entries that start past the row's edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
    public class RouletteLog : MonoBehaviour
    {
        [Inject] private readonly DiContainer _diContainer;
        
        [SerializeField] private GameObject _logObject;
        
        [SerializeField] private Transform _logsParent;

        private List<RouletteLogObject> _logObjects = new List<RouletteLogObject>();
        
        /// <summary>
        /// Instantiating through the container fills the entry's injected cell dictionary before
        /// SetData uses it.
        /// </summary>
        public void AddLog(RouletteCell cell, int earned)
        {
            var logObject = _diContainer.InstantiatePrefabForComponent<RouletteLogObject>(_logObject);
            
            _logObjects.Insert(0, logObject);
            
            logObject.gameObject.SetActive(true);
            logObject.transform.SetParent(_logsParent);

            logObject.SetData(cell, earned);
            
            StartCoroutine(Refresh());
        }

        /// <summary>
        /// Waiting to the end of the frame lets the new labels render before their widths are read.
        /// </summary>
        private IEnumerator Refresh()
        {
            yield return new WaitForEndOfFrame();

            var offset = 0f;
            
            // Entries are laid out left to right, each shifted by the widths before it. With every
            // width 2.0, the entries sit at 0, 2, 4, 6 and 8; only the one at 8 reaches 6.6 and is
            // hidden.
            _logObjects.ForEach(a =>
            {
                a.transform.localPosition = new Vector3(offset, 0, 0);

                offset += a.Width;

                if (a.transform.localPosition.x >= 6.6f)
                    a.gameObject.SetActive(false);
            });

            // Hidden entries are destroyed first and then dropped from the list, so the list only
            // keeps visible entries.
            _logObjects.FindAll(a => !a.gameObject.activeSelf).ForEach(a => Destroy(a.gameObject));
            _logObjects.RemoveAll(a => !a.gameObject.activeSelf);
        }
    }
}
