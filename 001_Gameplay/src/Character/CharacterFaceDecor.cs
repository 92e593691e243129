/*
 * Face decoration variants that also steer the skin: the chosen variant turns mouth makeup
 * coloring on or off, and its tint becomes the skin's face-decor color.
 */
using UnityEngine;

namespace Character
{
    public class CharacterFaceDecor : AbstractCustomizationObject<BaseCharacterColoredPart>
    {
        [SerializeField]
        private CharacterSkin _skin;

        protected override void SetPartInner(int partId)
        {
            base.SetPartInner(partId);
            // Variant 0 turns mouth makeup coloring off, and every other variant turns it on.
            _skin.SetMouthColor(partId != 0);
        }

        protected override void SetColorInner(Color color)
        {
            base.SetColorInner(color);
            _skin.SetFaceDecorColor(color);
        }
    }
}
