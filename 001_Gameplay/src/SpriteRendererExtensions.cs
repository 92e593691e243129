/*
 * Sets a SpriteRenderer's alpha or full color, either at once or through a linear DOTween tween
 * lasting time seconds, then runs the optional callback. Only the tweened path returns a Tween;
 * the immediate path returns null.
 */
using UnityEngine;
using DG.Tweening;
using System;

public static class SpriteRendererExtensions
{
    public static Tween SetAlpha(this SpriteRenderer sprite, float alpha, float time = 0f, Action completeCallback = null)
    {
        if (time > 0f)
        {
            // Only alpha is tweened: each step rebuilds the color from the current RGB, so RGB
            // changes made elsewhere during the fade are kept.
            return DOTween.To(() => sprite.color.a,
                              (newAlpha) => { sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, newAlpha); },
                              alpha, 
                              time)
                          .SetEase(Ease.Linear)
                          .OnComplete(() => { if (completeCallback != null) { completeCallback(); } });
        }

        else
        {
            // A time of zero or less applies the value now and invokes the callback before
            // returning.
            sprite.color = new Color(sprite.color.r, 
                                     sprite.color.g, 
                                     sprite.color.b, 
                                     alpha);
            if (completeCallback != null) { completeCallback(); }
        }
        
        return null;
    }

    public static Tween SetColor(this SpriteRenderer sprite, Color color, float time = 0f, Action completeCallback = null)
    {
        if (time > 0f)
        {
            return DOTween.To(() => sprite.color,
                              (newColor) => { sprite.color = newColor; },
                              color, 
                              time)
                          .SetEase(Ease.Linear)
                          .OnComplete(() => { if (completeCallback != null) { completeCallback(); } });
        }

        else
        {
            sprite.color = color;
            if (completeCallback != null) { completeCallback(); }
        }

        return null;
    }

}
