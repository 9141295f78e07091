using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ArrayList based extension methods.
/// </summary>
public static class ArrayListExtensions
{
    /// <summary>
    /// Returns entries of the arrayList stored in a generic List T.
    /// </summary>
    public static List<T> ToList<T>(this ArrayList arrayList)
    {
        // Capacity is preset to the source count to avoid regrowth.
        List<T> list = new List<T>(arrayList.Count);
        // Each element is cast to T, so an element of another type throws InvalidCastException.
        foreach (T item in arrayList)
        {
            list.Add(item);
        }
        return list;
    }
}
