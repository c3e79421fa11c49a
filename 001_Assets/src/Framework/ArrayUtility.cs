/*
 * Helpers that replace an array passed by ref with a longer or shorter copy. A null array is
 * treated as empty when adding, searching or removing.
 */
using System;

/// <summary>
/// Arrays that grow and shrink in place (message fields are arrays).
/// </summary>
public static class ArrayUtility
{
    public static T[] Create<T>(int length, T value)
    {
        T[] array = new T[length];
        for (int i = 0; i < length; i++)
            array[i] = value;
        return array;
    }

    public static void Add<T>(ref T[] array, T item)
    {
        int length = array == null ? 0 : array.Length;
        // Array.Resize makes a new array when given null, so Add on null gives a one-item array.
        Array.Resize(ref array, length + 1);
        array[length] = item;
    }

    public static void RemoveAt<T>(ref T[] array, int index)
    {
        // A null array or an index out of range leaves the array unchanged.
        if (array == null || index < 0 || index >= array.Length)
            return;
        T[] result = new T[array.Length - 1];
        Array.Copy(array, 0, result, 0, index);
        // Removing index 1 of [a, b, c] copies a, then c, into a new two-item array.
        Array.Copy(array, index + 1, result, index, array.Length - index - 1);
        array = result;
    }

    /// <summary>Removes the first such item; false if there was none.</summary>
    public static bool Remove<T>(ref T[] array, T item)
    {
        if (array == null)
            return false;
        // Array.IndexOf compares with Equals, and only the first equal item is removed.
        int index = Array.IndexOf(array, item);
        if (index < 0)
            return false;
        RemoveAt(ref array, index);
        return true;
    }

    public static bool Contains<T>(T[] array, T item)
    {
        return array != null && Array.IndexOf(array, item) >= 0;
    }

    public static T Find<T>(T[] array, Predicate<T> match)
    {
        if (array == null)
            return default(T);
        return Array.Find(array, match);
    }
}
