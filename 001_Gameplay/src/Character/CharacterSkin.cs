/*
 * Skin and face variants that carry body, eyebrow, mouth, makeup and face-decor sprites. The brow
 * color, mouth-makeup state and face-decor color sent by CharacterHair and CharacterFaceDecor are
 * stored here, so they can be reapplied when the face variant changes. An alpha-only overlay shows
 * aging.
 */
using System.Collections.Generic;
using Anima2D;
using UnityEngine;

namespace Character
{
    public class CharacterSkin : AbstractCustomizationObject<CharacterSkinAndFacePart>
    {
        [SerializeField]
        List<SpriteMeshInstance> _bodySprites = new List<SpriteMeshInstance>();

        [SerializeField]
        List<SpriteMeshInstance> _makeUpSprites = new List<SpriteMeshInstance>();
        
        [SerializeField]
        List<SpriteMeshInstance> _ageСhangesSprites = new List<SpriteMeshInstance>();

        private bool _currentFaceDecorColoringState;
        private Color _currentBrowColor;
        private Color _currentFaceDecorColor;

        private readonly Color MouthMakeUpColor = new Color(0.58f, 0.03f, 0.03f);

        protected override void SetPartInner(int partId)
        {
            base.SetPartInner(partId);
            // Brow, mouth and face-decor sprites belong to each variant, so the stored values are
            // applied again; mouth goes before face decor because face decor reads the coloring
            // state.
            SetBrowColor(_currentBrowColor);
            SetMouthColor(_currentFaceDecorColoringState);
            SetFaceDecorColor(_currentFaceDecorColor);
        }

        protected override void SetColorInner(Color color)
        {
            base.SetColorInner(color);

            // Body sprites sit outside the variants and take the skin color as well.
            _bodySprites.ForEach(a => a.color = color);
        }

        public void SetBrowColor(Color color)
        {
            if (_current == null) return;

            _currentBrowColor = color;
            _current.EyesBrowSprites.ForEach(a => a.color = color);
        }

        public void SetMouthColor(bool faceDecorColoringState)
        {
            if (_current == null) return;

            _currentFaceDecorColoringState = faceDecorColoringState;
            // With makeup coloring on, the mouth and makeup sprites get a fixed red; otherwise
            // they match the skin color at the time of the call.
            Color color = faceDecorColoringState ? MouthMakeUpColor : _currentColor;
            _current.MouthSprites.ForEach(a => a.color = color);
            _makeUpSprites.ForEach(a => a.color = color);
        }

        public void SetFaceDecorColor(Color color)
        {
            if (_current == null) return;

            // With coloring off, the face decor takes the skin color instead of the color passed
            // in.
            _currentFaceDecorColor = _currentFaceDecorColoringState ? color : _currentColor;
            _current.FaceDecorSprites.ForEach(a => a.color = _currentFaceDecorColor);
        }
        
        public void SetAgeChanges(float value)
        {
            // Keeps each sprite's RGB and changes only alpha, so 0 hides the aging overlay and 1
            // shows it fully.
            _ageСhangesSprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, value));
        }
    }
}
