/*
 * Builds a sprite name from the key and the language code and passes it to every listed
 * UniversalSprite; for example, key "title" with code "en" gives "title_en".
 */
using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
	public class LocalizationSprite : AbstractLocalizedObjects
	{
		[SerializeField]
		protected string _key = null;

		[SerializeField]
		protected List<UniversalSprite> _sprites = new List<UniversalSprite>();

		protected override void Refresh(string languageCode)
		{
			string spriteName = $"{_key}_{languageCode}";
			_sprites.ForEach(a => a.SetSprite(spriteName));
		}
	}
}
