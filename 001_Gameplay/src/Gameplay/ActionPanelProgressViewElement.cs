/*
 * A single progress dot that swaps its sprite colour between two serialized colours.
 */
using UnityEngine;

namespace Gameplay
{
    public class ActionPanelProgressViewElement : MonoBehaviour
    {
        [SerializeField] private tk2dBaseSprite _sprite;
        [SerializeField] private Color _activeColor;
        [SerializeField] private Color _inactiveColor;

        public void SetState (bool state)
        {
            _sprite.color = state ? _activeColor : _inactiveColor;
        }
    }
}
