/*
 * Serializable data for one character part variant: the GameObject switched on when it is
 * selected, and the sprites tinted with the part color. The skin-and-face variant adds eyebrow,
 * mouth and face-decor sprite lists, which CharacterSkin colors separately from the main tint.
 */
using System.Collections.Generic;
using Anima2D;
using UnityEngine;

namespace Character
{
    [System.Serializable]
    public class BaseCharacterColoredPart
    {
        [SerializeField]
        private GameObject _gameObjecte;

        [SerializeField]
        private List<SpriteMeshInstance> _sprites = new List<SpriteMeshInstance>();
        /// <summary>
        /// The serialized object and list are returned directly, so callers tint the listed sprites
        /// in place.
        /// </summary>
        public GameObject GameObject => _gameObjecte;

        public List<SpriteMeshInstance> Sprites => _sprites;
    }

    [System.Serializable]
    public class CharacterSkinAndFacePart : BaseCharacterColoredPart
    {
        [SerializeField]
        private List<SpriteMeshInstance> _browSprites = new List<SpriteMeshInstance>();

        [SerializeField]
        private List<SpriteMeshInstance> _mouthSprites = new List<SpriteMeshInstance>();
        
        [SerializeField]
        private List<SpriteMeshInstance> _faceDecorSprites = new List<SpriteMeshInstance>();
        
        public List<SpriteMeshInstance> EyesBrowSprites => _browSprites;
        
        public List<SpriteMeshInstance> MouthSprites => _mouthSprites;
        
        public List<SpriteMeshInstance> FaceDecorSprites => _faceDecorSprites;
    }
}
