/*
 * Starts two endless linear DOTween loops: this object glides to x and y zero over 5 seconds, and
 * the star wall glides to x zero over 4 seconds, each jumping back to its start every cycle.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class KaraokeStarAnimation : MonoBehaviour
{
    [SerializeField]
    Transform _starsWall;

    [SerializeField]
    List<Transform> _stars;

    void Start()
    {
        transform.DOMove(new Vector3(0, 0, transform.position.z), 5).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        _starsWall.DOMoveX(0, 4).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }
}
