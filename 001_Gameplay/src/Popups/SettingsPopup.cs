/*
 * Popup window that, once at Start, passes its bottom button parent to AlignChildsByY.
 */
using UnityEngine;

namespace Popups
{
    public class SettingsPopup : PopupScreenWindow
    {
        /// <summary>
        /// Set in the Inspector; Start uses it without a null check.
        /// </summary>
        [SerializeField] private Transform _bottomButtonsParent;

        private void Start()
        {
            _bottomButtonsParent.AlignChildsByY(1.18f);
        }
    }
}
