using System;

/// <summary>
/// String helpers, usable as extension methods.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// Keeps the string up to and including the first occurrence of text, so ("demoooo", "o")
    /// gives "demo". A string without text comes back whole.
    /// </summary>
    public static string RemoveEverythingAfterFirst(this string s, string text)
    {
        int index = s.IndexOf(text, StringComparison.Ordinal);

        if (index < 0)
            return s;

        return s.Substring(0, index + text.Length);
    }

    public static bool IsNullOrEmpty(this string s)
    {
        return string.IsNullOrEmpty(s);
    }
}
