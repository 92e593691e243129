/*
 * A UniversalSprite backed by a tk2d sprite; color, the color and alpha tweens and sprite
 * switching are all forwarded to it.
 */
using DG.Tweening;
using UnityEngine;

namespace Common.UniversalSprites {
    public class tk2dUniversalSprite : UniversalSprite {
        [SerializeField]
        private tk2dBaseSprite _tk2dBaseSprite;

        public override Color Color {
            get {
                return _tk2dBaseSprite.color;
            }
            set {
                _tk2dBaseSprite.color = value;
            }
        }

        public override Tween SetColor(Color color, float time = 0) {
            return _tk2dBaseSprite.SetColor(color, time);
        }

        /// <summary>
        /// Declares no default for time, so calls typed as this class must pass it; calls through
        /// the UniversalSprite base still get that signature's default of 0.
        /// </summary>
        public override Tween SetAlpha(float alpha, float time) {
            return _tk2dBaseSprite.SetAlpha(alpha, time);
        }

        public override void SetSprite(string spriteName) {
            _tk2dBaseSprite.SetSprite(spriteName);
        }
    }
}
