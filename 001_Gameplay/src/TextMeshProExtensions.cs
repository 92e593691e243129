/*
 * The same instant-or-tween helpers as for sprites, applied to TextMeshPro alpha, color and
 * visible character count. Also builds a sequence that steps the text color through a Gradient's
 * color keys over a total time.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using System;

public static class TextMeshProExtensions
{
    public static Tween SetAlpha(this TextMeshPro textMesh, float alpha, float time = 0f, Action completeCallback = null)
    {
        if (time > 0f)
        {
            // Only alpha animates; RGB is reread at each step.
            return DOTween.To(() => textMesh.color.a,
                              (newAlpha) => { textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, newAlpha); },
                              alpha, 
                              time)
                          .SetEase(Ease.Linear)
                          .OnComplete(() => { if (completeCallback != null) { completeCallback(); } });
        }

        else
        {
            textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
            if (completeCallback != null) { completeCallback(); }
        }

        return null;
    }

    public static Tween SetColor(this TextMeshPro textMesh, Color color, float time = 0f, Action completeCallback = null)
    {
        if (time > 0f)
        {
            return DOTween.To(() => textMesh.color,
                              (newColor) => { textMesh.color = newColor; },
                              color, 
                              time)
                          .SetEase(Ease.Linear)
                          .OnComplete(() => { if (completeCallback != null) { completeCallback(); } });
        }

        else
        {
            textMesh.color = color;
            if (completeCallback != null) { completeCallback(); }
        }

        return null;
    }
    
    /// <summary>
    /// Only colorKeys are read, so the gradient's alpha keys have no effect; the steps are chained
    /// in key order.
    /// </summary>
    public static Sequence SetGradientColor(this TextMeshPro target, Gradient gradient, float time, Action completeCallback = null)
    {
        var sequence = DOTween.Sequence();

        var colors = gradient.colorKeys;
        var keysCount = colors.Length;

        for (int i = 0; i < keysCount; i++)
        {
            var item = colors[i];            
            
            // A first key at time 0 is applied directly rather than tweened from the current
            // color. A single key placed later is both first and last, so it tweens for the whole
            // time.
            if (i == 0 && item.time <= 0.0f)
            {
                target.color = item.color;
            }

            else
            {
                // Each step lasts time multiplied by the gap to the previous key, or by its own
                // key time for the first key. The last step takes whatever remains, so the total
                // equals time. With time 2 and keys at 0, 0.5 and 1: key 0 is set directly, key 1
                // tweens for 1 s, and key 2 gets 2 - 1 = 1 s.
                var duration = i == keysCount - 1 ? time - sequence.Duration(false) : time * (i == 0 ? item.time : item.time - colors[i - 1].time);

                // Tagging each tween with the text lets DOTween calls that take a target, such as
                // Kill, find these tweens.
                sequence.Append(DOTween.To(() => target.color,
                                           (colorValue) => { target.color = colorValue; },
                                           item.color,
                                           duration)
                                      .SetTarget(target));
            }               
        }
       
        // Appended last, so the callback fires only after every color step has finished.
        sequence.AppendCallback(() => 
        { 
            if (completeCallback != null) 
            { 
                completeCallback(); 
            } 
        });
        
        return sequence;
    }

    public static Tween SetMaxVisibleCharacters(this TextMeshPro textMesh, int count, float time = 0f, Action completeCallback = null)
    {
        if (time > 0f)
        {
            // Tweens an int from the current count, so characters appear in whole steps: 0 to 40
            // over 2 s reveals about 20 per second.
            return DOTween.To(() => textMesh.maxVisibleCharacters,
                              (value) => { textMesh.maxVisibleCharacters = value; },
                              count, 
                              time)
                          .SetEase(Ease.Linear)
                          .OnComplete(() => { if (completeCallback != null) { completeCallback(); } });
        }

        else
        {
            textMesh.maxVisibleCharacters = count;
            if (completeCallback != null) { completeCallback(); }
        }

        return null;
    }

}
