/*
 * Random pick, random removal, first-match removal and in-place shuffle for List<T>. Picks use
 * UnityEngine.Random, while Shuffle uses a shared System.Random.
 */
using System.Collections.Generic;
using System;

public static class ListExtensions
{
    private static readonly System.Random _random = new System.Random();

    public static T GetRandomItem<T>(this List<T> list)
    {
        // Integer Range excludes its maximum, giving indices 0 to Count-1.
        return list.IsNullOrEmpty() ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static T RemoveRandomItem<T>(this List<T> list)
    {
        if (list.IsNullOrEmpty())
        {
            return default(T);
        }

        var item = list[UnityEngine.Random.Range(0, list.Count)];
        // Remove drops the first equal element, which with duplicates may come before the picked
        // index.
        list.Remove(item);
        return item;
    }

    public static bool RemoveFirst<T>(this List<T> list, Predicate<T> predicate)
    {
        var index = list.FindIndex(predicate);
        if (index < 0)
            return false;
        list.RemoveAt(index);
        return true;
    }

    public static void Shuffle<T>(this List<T> list)
    {
        int n = list.Count;
        // Shuffles from the end: for [a,b,c], index 2 swaps with one of 0–2, then index 1 swaps
        // with 0 or 1.
        while (n > 1)
        {
            n--;
            int k = _random.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
