/*
 * Plays a one-pass hint animation each time the object is enabled. Groups run in order: each
 * group's colour swatches pulse up 15 percent and back, and then its arrows do the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Popups.PickCharacterLook
{
	public class LookCreationAnim : MonoBehaviour
	{
		[Serializable]
		private class AnimData
		{
			[SerializeField] private List<Transform> _colors = new List<Transform>();
			[SerializeField] private List<Transform> _arrows = new List<Transform>();

			public List<Transform> Colors { get { return _colors; } }
			public List<Transform> Arrows { get { return _arrows; } }
		}

		[SerializeField] private List<AnimData> _animDatas = new List<AnimData>();

		private void OnEnable()
		{
			StartCoroutine(AnimationCorutine());
		}

		private IEnumerator AnimationCorutine()
		{
			foreach (var anim in _animDatas)
			{
				anim.Colors.ForEach(a => a.DOScale(Vector3.one * 1.15f, 0.3f).SetLoops(2, LoopType.Yoyo));

				// The arrows start 0.25 s after the colours. Each pulse lasts 0.6 s over its two
				// yoyo loops, and the next group begins 0.75 s after the previous one started.
				yield return new WaitForSeconds(0.25f);

				anim.Arrows.ForEach(a => a.DOScale(Vector3.one * 1.15f, 0.3f).SetLoops(2, LoopType.Yoyo));

				yield return new WaitForSeconds(0.5f);
			}
		}
	}
}
