using System.Globalization;
using UnityEngine;

/// <summary>
/// Colour helpers for values written as hex strings.
/// </summary>
public static class ColorExtension
{
    public static readonly Color Red = new Color(1f, 0f, 0f, 1f);

    /// <summary>
    /// Reads "#RRGGBBAA" (or "#RRGGBB", taken as opaque) in upper or lower case; the '#' is
    /// optional.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');

        float r = HexByte(hex, 0);
        float g = HexByte(hex, 2);
        float b = HexByte(hex, 4);
        float a = hex.Length >= 8 ? HexByte(hex, 6) : 1f;

        return new Color(r, g, b, a);
    }

    private static float HexByte(string hex, int index)
    {
        return byte.Parse(hex.Substring(index, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) / 255f;
    }
}
