/*
 * Assigns a layer to a game object and every descendant, by layer number or by layer name.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static void SetLayerRecursively(this GameObject gameObject, int layerId)
    {
        gameObject.layer = layerId;
        // Enumerating a Transform yields its direct children, and the recursion covers deeper
        // levels.
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetLayerRecursively(layerId);
        }
    }

    public static void SetLayerRecursively(this GameObject gameObject, string layerName)
    {
        gameObject.SetLayerRecursively(LayerMask.NameToLayer(layerName));
    }

}
