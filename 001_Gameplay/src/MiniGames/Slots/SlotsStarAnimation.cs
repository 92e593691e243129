/*
 * Plays the jackpot star effect as one sequence. The star scales up to 1.3, then makes five full
 * turns of 0.5 s each, scaling back to 1 at the end, for 2.9 s in all. The sprite's colour tweens
 * to blue, green, gray and yellow alongside the last four turns.
 */
using DG.Tweening;
using UnityEngine;

namespace MiniGames.Slots
{
    public class SlotsStarAnimation : MonoBehaviour
    {
        [SerializeField] private tk2dSprite _stars;
        
        public void RotateStar()
        {
            DOTween.Sequence()
                .Append(transform.DOScale(1.3f, 0.2f))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360))
                .Join(_stars.SetColor(Color.blue, 0.5f, null))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360))
                .Join(_stars.SetColor(Color.green, 0.5f, null))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360))
                .Join(_stars.SetColor(Color.gray, 0.5f, null))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360))
                .Join(_stars.SetColor(Color.yellow, 0.5f, null))
                .Append(transform.DOScale(1f, 0.2f));
        }
    }
}
