/*
 * Adds alpha and color setters for tk2d sprites and text meshes. A positive time tweens linearly
 * with DOTween and returns the tween. Any other time applies the value at once and returns null,
 * so callers must null-check the result.
 */
using DG.Tweening;
using System;
using UnityEngine;

public static class TK2DExtensions
{
	public static Tween SetAlpha(this tk2dBaseSprite sprite, float alpha, float time = 0, Action completeCallback = null)
	{
		// The getter and setter read the live color on every step. Only alpha is animated, and
		// changes to RGB made during the tween are kept.
		if (time > 0)
			return DOTween.To(() => sprite.color.a, newAlpha => sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, newAlpha), alpha, time).SetEase(Ease.Linear).OnComplete(() => { if (completeCallback != null) completeCallback.Invoke(); });

		// With time 0 or negative, the callback runs synchronously before the method returns.
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
		completeCallback?.Invoke();
		return null;
	}

	public static Tween SetAlpha(this tk2dTextMesh textMesh, float alpha, float time = 0, Action completeCallback = null)
	{
		// Same as the sprite version, for example an alpha of 0 over 0.5 fades the text out over
		// half a second.
		if (time > 0)
			return DOTween.To(() => textMesh.color.a, newAlpha => textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, newAlpha), alpha, time).SetEase(Ease.Linear).OnComplete(() => { if (completeCallback != null) completeCallback.Invoke(); });
		textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
		completeCallback?.Invoke();
		return null;
	}

	public static Tween SetColor(this tk2dBaseSprite sprite, Color color, float time = 0, Action completeCallback = null)
	{
		// The whole color is tweened, so any RGB or alpha change made elsewhere during the tween
		// is overwritten on each step.
		if (time > 0)
			return DOTween.To(() => sprite.color, newColor => sprite.color = newColor, color, time).SetEase(Ease.Linear).OnComplete(() => { if (completeCallback != null) completeCallback.Invoke(); });
		sprite.color = color;
		completeCallback?.Invoke();
		return null;
	}

	public static Tween SetColor(this tk2dTextMesh textMesh, Color color, float time = 0, Action completeCallback = null)
	{
		if (time > 0)
			return DOTween.To(() => textMesh.color, newColor => textMesh.color = newColor, color, time).SetEase(Ease.Linear).OnComplete(() => { if (completeCallback != null) completeCallback.Invoke(); });
		textMesh.color = color;
		completeCallback?.Invoke();
		return null;
	}
}
