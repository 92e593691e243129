/*
 * Marks the first failsCount views as failed and the rest as idle; e.g. 2 with three views marks
 * indices 0 and 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MiniGames {
    public class MiniGameFailsView : MonoBehaviour {
        [SerializeField] private List<MiniGameFailView> _failViews = new List<MiniGameFailView>();

        public void SetFailsCount(int failsCount) {
            _failViews.ForEach(a => a.SetState(_failViews.IndexOf(a) < failsCount));
        }
    }
}
