/*
 * Shop screen that logs a "Tap Shop" analytics event each time it becomes enabled. Page switching
 * comes from Screen.
 */
using Facebook;
using Facebook.Unity;
using GameSettings;
using UnityEngine;
using Zenject;

namespace Gameplay
{
	public class ScreenShop : Screen
	{
		[Inject] private readonly FacebookAnalytics _facebookAnalytics;
		
		private void OnEnable ()
		{
			_facebookAnalytics.LogEvent ("Tap Shop");
		}
	}
}
