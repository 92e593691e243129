/*
 * Disables the device's sleep timeout so the screen stays on once initialized.
 */
using UnityEngine;
using Zenject;

/// <summary>
/// Предотвращает переход к спящему режиму в устройстве.
/// </summary>
public class ScreenNeverSleep : IInitializable
{
	public void Initialize()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
