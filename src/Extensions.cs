using System.Globalization;
using UnityEngine;

/// <summary>
/// Formatting and parsing helpers used all over the game.
/// </summary>
public static class Extensions
{
    private static readonly string[] Suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };

    /// <summary>
    /// string.Format with this string as the format.
    /// </summary>
    public static string Formatted(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    /// <summary>
    /// Large amounts are shortened with a suffix and the number part is formatted with format
    /// (default "0.##"): 1234567 with "0.00" gives "1.23M", 12.5 gives "12.5".
    /// </summary>
    public static string ToFormattedString(this double value, string format = "0.##")
    {
        int index = 0;
        double shortened = value;
        while (System.Math.Abs(shortened) >= 1000 && index < Suffixes.Length - 1)
        {
            shortened /= 1000;
            index++;
        }

        if (System.Math.Abs(shortened) >= 1000)
        {
            return value.ToString("0.##e0", CultureInfo.InvariantCulture);
        }
        return shortened.ToString(format, CultureInfo.InvariantCulture) + Suffixes[index];
    }

    /// <summary>
    /// Reads a number written by double.ToString(); anything else gives defaultValue.
    /// </summary>
    public static double ToDouble(this string text, double defaultValue = 0d)
    {
        double result;
        return double.TryParse(text, out result) ? result : defaultValue;
    }

    /// <summary>
    /// Reads "true" or "false" in any case; anything else gives defaultValue.
    /// </summary>
    public static bool ToBool(this string text, bool defaultValue)
    {
        bool result;
        return bool.TryParse(text, out result) ? result : defaultValue;
    }

    public static bool IsNullOrEmpty(this string text)
    {
        return string.IsNullOrEmpty(text);
    }

    /// <summary>
    /// A copy of the vector with z replaced.
    /// </summary>
    public static Vector3 SetPositionZ(this Vector3 position, float z)
    {
        return new Vector3(position.x, position.y, z);
    }
}
