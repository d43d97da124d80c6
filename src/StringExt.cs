/*
 * Shortens long strings to a head, an ellipsis and a tail.
 */
using System;
using UnityEngine;

public static class StringExt
{
    const int truncateStringLength = 4;

    public static string Truncate(this string value, int substringLength = truncateStringLength)
    {
        if (string.IsNullOrEmpty(value)) return value;
        // The extra 3 is the length of "...". With the default of 4, a 12-character string becomes
        // "abcd...ijkl", and strings of 11 characters or fewer are returned unchanged.
        var shortEnoughLength = 2 * substringLength + 3;
        if (value.Length <= shortEnoughLength) return value;
        try
        {
            var head = value.Substring(0, substringLength);
            var tail = value.Substring(value.Length - substringLength, substringLength);
            return head + "..." + tail;
        }
        catch (ArgumentOutOfRangeException)
        {
            return value;
        }
    }
}
