/*
 * Row of progress dots. Init spawns one prefab per step, and Refresh colours the first N as
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class ActionPanelProgressView : MonoBehaviour
    {
        /// <summary>
        /// Horizontal spacing between dots in the parent's local space.
        /// </summary>
        private const float OffsetX = 0.34f;
        [SerializeField] private GameObject _prefab;
        [SerializeField] private Transform _elementsParent;
        private List<ActionPanelProgressViewElement> _elements = new List<ActionPanelProgressViewElement> ();

        public void Init (int count)
        {
            // Each call appends more dots. Example: count 3 puts dots at x = 0, 0.34 and 0.68.
            for (var i = 0; i < count; i++)
            {
                var createdObj = Instantiate (_prefab);
                createdObj.transform.SetParent (_elementsParent);
                createdObj.transform.localPosition = new Vector3 (OffsetX * i, 0, 0);
                _elements.Add (createdObj.GetComponent<ActionPanelProgressViewElement> ());
            }
        }

        public void Refresh (int count)
        {
            // Elements whose index is below count are active. Example: count 2 with 5 dots lights
            // indices 0 and 1, and count 0 clears them all.
            _elements.ForEach (a => a.SetState (_elements.IndexOf (a) < count));
        }
    }
}
