/*
 * Hair variants whose tint is also applied to the eyebrows of the linked skin's active face.
 */
using UnityEngine;

namespace Character
{
    public class CharacterHair : AbstractCustomizationObject<BaseCharacterColoredPart>
    {
        [SerializeField]
        private CharacterSkin _skin;

        protected override void SetColorInner(Color color)
        {
            base.SetColorInner(color);
            _skin.SetBrowColor(color);
        }
    }
}
