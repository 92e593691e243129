/*
 * Resets this object's world rotation to zero every frame, whatever its parents do.
 */
using UnityEngine;

namespace Character
{
    public class CharacterShade : MonoBehaviour
    {
        private void Update()
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }
}
