/*
 * Spins the wheel: the tween adds 8 to 9 full turns (2880 to 3240 degrees) about z to its local
 * rotation over 12 seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace MiniGames.Roulette
{
	public class RouletteBarrel
	: AbstractSpinObject
	{
		private const int CellsCount = 38;
		private const string CellNameFormat = "Cell_({0})";

		[SerializeField] private Transform _cellsParent;

		protected override Tween GetRotationTween()
		{
			return _rotatedObject.DORotate(360f * Vector3.forward * UnityEngine.Random.Range(8f, 9f), 12f, RotateMode.LocalAxisAdd);
		}
	}
}
