/*
 * Base for a swappable character part: it holds a list of variants, keeps one active at a time,
 * and tints that variant's sprites with a stored color. SetPart switches the variant and reapplies
 * the stored color. Subclasses extend SetPartInner and SetColorInner to pass changes on to other
 * parts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Character
{
    public abstract class AbstractCustomizationObject<T> : MonoBehaviour where T : BaseCharacterColoredPart
    {
        [SerializeField]
        protected List<T> _parts = new List<T>();

        protected T _current;
        protected Color _currentColor;

        public void SetPart(int partId)
        {
            // Out-of-range ids are ignored, and the current variant stays as it is.
            if (partId < 0 || partId >= _parts.Count) return;

            SetPartInner(partId);
        }

        protected virtual void SetPartInner(int partId)
        {
            if (_current != null)
            {
                _current.GameObject.SetActive(false);
            }

            _current = _parts[partId];
            _current.GameObject.SetActive(true);
            // Goes through SetColor so that subclass overrides also rerun for the new variant.
            SetColor(_currentColor);
        }

        public void SetColor(Color color)
        {
            // With no active variant the color is dropped rather than stored, so SetPart has to
            // come before SetColor.
            if (_current == null) return;
            
            SetColorInner(color);
        }

        protected virtual void SetColorInner(Color color)
        {
            _currentColor = color;
            _current.Sprites.ForEach(a => a.color = color);
        }
    }
}
