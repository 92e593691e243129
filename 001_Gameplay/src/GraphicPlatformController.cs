/*
 * Chooses the 2x 2D Toolkit platform when either screen side is at least 1600 pixels, otherwise
 * 1x.
 */
using UnityEngine;
using Zenject;

public class GraphicPlatformController : IInitializable
{
	public void Initialize()
	{
		if (Screen.width >= 1600 || Screen.height >= 1600)
			tk2dSystem.CurrentPlatform = "2x";
		else
			tk2dSystem.CurrentPlatform = "1x";

	}
}
