/*
 * One outfit: a suit GameObject plus extra objects that are shown and hidden together with it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Character
{
    [System.Serializable]
    public class CharacterSuit
    {
        [SerializeField]
        private GameObject _suit;

        [SerializeField]
        private List<GameObject> _additionalObjects = new List<GameObject>();

        /// <summary>
        /// The id is the suit object's name, so renaming that object changes which stored clothes
        /// id matches it.
        /// </summary>
        public string SuitId => _suit.name;

        public void Activate()
        {
            _suit.SetActive(true);
            _additionalObjects.ForEach(a => a.SetActive(true));
        }

        public void Deactivate()
        {
            _suit.SetActive(false);
            _additionalObjects.ForEach(a => a.SetActive(false));
        }
    }
}
