// Stand-in for Anima2D's SpriteMeshInstance: a component that holds the mesh sprite's tint color; only the members the game calls.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
