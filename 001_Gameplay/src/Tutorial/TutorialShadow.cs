/*
 * Fades the tutorial shadow sprite in to 0.7 alpha or out to 0 over 0.3 seconds. An optional
 * callback runs when the fade finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Tutorial
{
    public class TutorialShadow : MonoBehaviour
	{
		private const float ShadowShowAlpha = 0.7f;
		private const float ShadowHideAlpha = 0.0f;
		private const float ShadowShowTime = 0.3f;

		[SerializeField] private tk2dBaseSprite _shadow;

		private Tween _shadowTween;

		public void SetShadowState(bool state, Action callback = null)
		{
            // Killing the running fade drops its callback, since a killed tween does not complete.
            // Only the latest call's callback can fire.
            _shadowTween?.Kill();
            _shadowTween = _shadow.SetAlpha(state ? ShadowShowAlpha : ShadowHideAlpha, ShadowShowTime)
				.OnComplete(() =>
                            {
                                callback?.Invoke();
                                _shadowTween = null;
                            });
		}
	}
}
