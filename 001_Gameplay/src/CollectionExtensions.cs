/*
 * True for null or a zero Count; extension syntax allows the call on a null reference.
 */
using System.Collections;
using System.Collections.Generic;

public static class CollectionExtensions
{
    public static bool IsNullOrEmpty(this ICollection collection)
    {
        return collection == null || collection.Count == 0;
    }
}
