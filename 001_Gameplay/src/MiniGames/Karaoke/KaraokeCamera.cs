/*
 * Turns touches into clicks on karaoke objects. While InputEnabled is set, each touch that began
 * this frame is cast as a ray from the camera, and the first collider it hits gets a click if that
 * collider carries a clickable karaoke object.
 */
using System.Linq;
using UnityEngine;

namespace MiniGames.Karaoke
{
    public class KaraokeCamera : MonoBehaviour
    {
        [SerializeField] private Camera _camera;
    
        [SerializeField] private LayerMask _layerMask;
    
        [HideInInspector] public bool InputEnabled = true;
    
        private void Update()
        {
            if (!InputEnabled)
                return;
            
            InputMethod();
        }

        private void InputMethod()
        {
            // Each touch that began this frame is handled on its own, so two fingers landing on
            // the same frame can click two strings.
            Input.touches.Where(a => a.phase == TouchPhase.Began).ToList().ForEach(a => CheckNote(a.position));
        }

        private void CheckNote(Vector3 screenPoint)
        {
            // The ray stops at 1000 units and only hits colliders on _layerMask.
            if (!Physics.Raycast(_camera.ScreenPointToRay(screenPoint), out var hit, 1000, _layerMask))
                return;

            var clickObj = hit.collider.GetComponent<AbstractKaraokeClickableObject>();
            
            if (clickObj == null || !clickObj.IsClickable)
                return;

            clickObj.Click();
        }
    }
}
