/*
 * Carries a dragged chip under the finger. StartDrag takes a pooled chip of the picker's
 * denomination and slides it into the cursor. Update keeps the cursor on the first touch and
 * lights the fields beneath it with a pulsing glow. EndDrag stacks the chip on the field
 * underneath or returns it to the pool, and the two events bracket the drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteCuster
	: MonoBehaviour
	{
		[Inject(Id = "UiCamera")] private readonly Camera _uiCamera;
		[Inject] private readonly RouletteChipFactory _chipFactory;
		[Inject] private readonly SoundManager _soundManager;

		[SerializeField] private Transform _chipParent;

		private RouletteChip _chip;

		private Tween _tween;
		private float _glowingValue;

		private List<AbstractRouletteField> _glowFields = new List<AbstractRouletteField>();

		public event Action OnStartDrag = delegate {};
		public event Action OnEndDrag = delegate {};

		public void StartDrag(RouletteChipPicker chipPicker)
		{
			// Places the cursor at the touch before showing it, so it does not appear where it was
			// last left.
			MoveCuster();
			gameObject.SetActive(true);

			_chip = _chipFactory.GetChip(chipPicker.ChipPar);
			_chip.transform.SetParent(_chipParent);
			_chip.transform.position = new Vector3(chipPicker.transform.position.x, chipPicker.transform.position.y, _chipParent.position.z);
			_chip.transform.DOLocalMove(Vector3.zero, 0.2f);

			// Pulses the glow between 0.1 and 0.5 forever, half a second each way. EndDrag kills
			// the tween.
			_tween = DOTween.To(() => 0.1f, value => _glowingValue = value, 0.5f, 0.5f).SetLoops(-1, LoopType.Yoyo);
			OnStartDrag();
		}

		public void EndDrag()
		{
			_glowFields.ForEach(a => a.SetGlowValue(0f));
			_glowFields.Clear();
			_tween.Kill();
			
			var field = GetField();
			if (field != null)
			{
				field.AddChip(_chip);
				_soundManager.PlaySfx("s_roulette_doBet");
			}
			else
			{
				_chipFactory.ReleaseChip(_chip);
			}
			
			_chip = null;
			gameObject.SetActive(false);
			OnEndDrag();
		}

		private void Update()
		{
			MoveCuster();
		}

		private void MoveCuster()
		{
			var position = GetInputPos();
			transform.position = new Vector3(position.x, position.y, transform.position.z);

			var field = GetField();
			if (field == null)
			{
				_glowFields.ForEach(a => a.SetGlowValue(0f));
				return;
			}

			var fields = field.GetGlowFields();
			if (fields.IsNullOrEmpty())
			{
				_glowFields.ForEach(a => a.SetGlowValue(0f));
				return;
            }

			// Dims only the fields that dropped out of the new set; the rest keep glowing at the
			// current pulse value.
			_glowFields.Where(a => !fields.Contains(a)).ToList().ForEach(a => a.SetGlowValue(0f));

			_glowFields = fields;
			_glowFields.ForEach(a => a.SetGlowValue(_glowingValue));
		}

		private Vector3 GetInputPos()
		{
			// With no touch the cursor falls back to the world origin.
			return Input.touchCount > 0 ? _uiCamera.ScreenToWorldPoint(Input.touches[0].position) : Vector3.zero;
		}

		private AbstractRouletteField GetField()
		{
			// Casts 100 units along +z from the chip holder. A hit with no field component returns
			// null.
			return Physics.Raycast(_chipParent.position, Vector3.forward, out var hit, 100f) ? hit.collider.GetComponent<AbstractRouletteField>() : null;
		}
	}
}
