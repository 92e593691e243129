/*
 * Scene GUI controller that toggles iPhone X placeholder objects on Awake. It exposes the UI
 * camera, the screen extents of the first tk2d camera, and the first touch position converted to
 * world space.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class GUIController : BaseGuiController
    {
        #region Serializedfield

        [SerializeField]
        private Camera _uiCamera;

        /// <summary>
        /// Each object is active only when the device is reported as iPhone X.
        /// </summary>
        [SerializeField]
        private List<GameObject> _dummiesIphoneX = new List<GameObject>();
        #endregion

        /// <summary>
        /// Reads index 0, so at least one tk2d camera must be registered in the base controller.
        /// </summary>
        public Rect ScreenExtents => this._tk2dCameras[0].ScreenExtents;

        public Camera UiCamera => _uiCamera;

        #region MonoBehaviour

        protected override void Awake()
        {
            base.Awake();

            _dummiesIphoneX.ForEach(a => a.SetActive(_deviceInfo.GetIsIphoneX()));
        }

        #endregion

        #region GUIController

        public Vector3 GetInputPos()
        {
            // Only the first touch is used, and the mouse is not read. With no touches the result
            // is Vector3.zero, which callers cannot tell apart from a real touch at the origin.
            return Input.touchCount > 0 ? _uiCamera.ScreenToWorldPoint(Input.touches[0].position) : Vector3.zero;
        }

        #endregion
    }
}
