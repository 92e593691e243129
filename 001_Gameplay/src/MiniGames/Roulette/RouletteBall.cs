/*
 * Drives the ball through a spin: it shows the ball at a fixed offset, spins it with a slowing
 * tween, then raycasts from a cast point to find the wheel cell beneath. Each frame the ball then
 * glides to that cell. On arrival it raises OnSpinResult with the cell id and parents itself to
 * the cell. In tutorial mode a cell of the wrong color is rejected and the check repeats.
 */
using DG.Tweening;
using MiniGames.Roulette;
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteBall
	: AbstractSpinObject
	{
		private const float BallRotationStartSpeed = 9f;
		private const float BallRotationEndSpeed = 2f;

		private const float BallEndSpeed = 8f;

		[Inject] private readonly IDebugService _debugService;
		[Inject] private readonly SoundManager _soundManager;
		[Inject] private readonly RouletteGameController _gameController;
		[Inject] private readonly RouletteCellDictionary _cellDictionary;

		[SerializeField] private Transform _ball;

		[SerializeField] private Transform _ballCastWp;

		private RouletteBarrelCell _cell;

		public event Action<int> OnSpinResult = delegate {};

		private void OnEnable()
		{
			_ball.gameObject.SetActive(false);
		}

		protected override Tween GetRotationTween()
		{
			// Each tween update subtracts the current speed from the z angle. The speed eases from
			// 9 down to 2 over a random 5 to 7 seconds.
			return DOTween.To(() => BallRotationStartSpeed, value => _rotatedObject.localEulerAngles = new Vector3(0f, 0f, _rotatedObject.localEulerAngles.z - value), BallRotationEndSpeed, UnityEngine.Random.RandomRange(5f, 7f));
		}

		protected override void RotationStarted()
		{
			_cell = null;
			_ball.gameObject.SetActive(true);
			_ball.SetParent(transform);
			_ball.localPosition = Vector3.left * 5.03f;
			_ball.localEulerAngles = Vector3.zero;
			_soundManager.PlaySfx("s_roulette_spinStart");
			_soundManager.PlaySfx("s_roulette_spin", isLoop: true);
		}

		protected override void RotationEnded()
		{
			// A miss leaves _cell null, so Update never steers the ball and no result is raised.
			if (!Physics.Raycast(_ballCastWp.position, Vector3.forward, out var hit))
				return;

			var raycastCell = hit.collider.GetComponent<RouletteBarrelCell>();
			if (raycastCell == null)
				return;

			if (_gameController.IsTutorialMode)
			{
				var cell = _cellDictionary.GetCell(raycastCell.CellId);
				if ((_gameController.IsNeedBlack && cell.Color != RouletteCellColor.black) || (!_gameController.IsNeedBlack && cell.Color == RouletteCellColor.black))
				{
					// Retries at the end of the frame until the cell's color agrees with
					// IsNeedBlack.
					StartCoroutine(WaitForFrame());
					return;
				}
			}

			_cell = raycastCell;
			// Detached so Update can steer the ball in world space.
			_ball.SetParent(null);
			_soundManager.PlaySfx("s_roulette_stop");
		}

		private IEnumerator WaitForFrame()
		{
			yield return new WaitForEndOfFrame();
			RotationEnded();
		}

		private void Update()
		{
			if (_cell == null)
				return;

			var cellPosition = _cell.InCellPos;
			if (Vector3.Distance(cellPosition, _ball.position) <= 0.1f)
			{
				_debugService.Log($"Win cell {_cell.CellId}", Color.cyan);
				OnSpinResult.Invoke(_cell.CellId);

				// Parenting keeps the ball riding with the wheel, and clearing _cell stops further
				// steering.
				_ball.SetParent(_cell.transform);
				_cell = null;
				return;
			}

			// Moves at 8 units per second toward the cell's rest point.
			var direction = (cellPosition - _ball.position).normalized * Time.deltaTime * BallEndSpeed;
			_ball.position += direction;
		}
	}
}
