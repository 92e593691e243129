/*
 * Serializable pair of a localization code and a maximum auto-size font value, set in the
 * inspector or through the constructor.
 */
using System;
using UnityEngine;

namespace Localization
{
	[System.Serializable]
	public class CustomTextMeshProParams
	{
		public string LocalizationCode = null;
		public float FontAutoSizeMax;

		public CustomTextMeshProParams(string localizationCode, float fontAutoSizeMax)
		{
			LocalizationCode = localizationCode;
			FontAutoSizeMax = fontAutoSizeMax;
		}
	}
}
