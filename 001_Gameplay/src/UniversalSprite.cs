/*
 * A common surface for color, alpha tweens and switching sprites by name, implemented by the
 * SpriteRenderer and tk2d sprite classes.
 */
using DG.Tweening;
using UnityEngine;

public abstract class UniversalSprite : MonoBehaviour {
    public abstract Color Color { get; set; }
    public abstract Tween SetColor(Color color, float time = 0);
    public abstract Tween SetAlpha(float alpha, float time = 0);
    public abstract void SetSprite(string spriteName);
}
