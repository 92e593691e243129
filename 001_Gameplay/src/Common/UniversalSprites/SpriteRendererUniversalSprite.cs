/*
 * A UniversalSprite backed by a Unity SpriteRenderer. Color and the color and alpha tweens are
 * forwarded to the renderer, and sprites are switched by name from a serialized list.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common.UniversalSprites {
    public class SpriteRendererUniversalSprite : UniversalSprite {
        [SerializeField]
        private SpriteRenderer _spriteRenderer;
        [SerializeField]
        private List<Sprite> _switchableSprites = new List<Sprite>();

        public override Color Color {
            get {
                return _spriteRenderer.color;
            }
            set {
                _spriteRenderer.color = value;
            }
        }

        public override Tween SetColor(Color color, float time = 0) {
            return _spriteRenderer.SetColor(color, time);
        }

        public override Tween SetAlpha(float alpha, float time = 0) {
            return _spriteRenderer.SetAlpha(alpha, time);
        }

        public override void SetSprite(string spriteName) {
            // Takes the first sprite with a matching name, so among duplicate names the earlier
            // list entry wins; an unknown name leaves the current sprite unchanged.
            var sprite = _switchableSprites.FirstOrDefault(a => a.name == spriteName);
            if (sprite == null) {
                return;
            }
            _spriteRenderer.sprite = sprite;
        }
    }
}
