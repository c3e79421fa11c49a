/*
 * Static helpers for 2D vectors, angles, swaps, curves and strings. Each works on its arguments
 * alone. The only shared state is the Unix epoch that NowInMillisecond counts from.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small vector, list and text helpers the game shares.
/// </summary>
public static class MathUtility
{
    private static readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long NowInMillisecond
    {
        // Milliseconds since the Unix epoch by this device's clock, with the fraction dropped.
        get { return (long)(DateTime.UtcNow - m_Epoch).TotalMilliseconds; }
    }

    public static Vector3 ExpandZ(Vector2 v, float z = 0f)
    {
        return new Vector3(v.x, v.y, z);
    }

    /// <summary>The vector turned a quarter to the right (clockwise).</summary>
    public static Vector2 Right(Vector2 v)
    {
        // (x, y) becomes (y, -x), so (0, 1) pointing up turns to (1, 0) pointing right.
        return new Vector2(v.y, -v.x);
    }

    /// <summary>The rotation about Z that turns the X axis to the direction.</summary>
    public static Quaternion GetRotation(Vector2 dir)
    {
        // Atan2 gives the direction's angle from +X, which lies in (-180, 180] degrees once
        // converted; (0, 1) gives 90.
        return Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
    }

    /// <summary>The angle from one direction to another, counter-clockwise, in [0, 360).</summary>
    public static float Angle360(Vector2 from, Vector2 to)
    {
        // Each Atan2 lies in (-180, 180], so their difference lies in (-360, 360). Adding 360 once
        // maps a negative result into [0, 360). For example, from (1, 0) to (0, -1) is -90, which
        // becomes 270.
        float angle = (Mathf.Atan2(to.y, to.x) - Mathf.Atan2(from.y, from.x)) * Mathf.Rad2Deg;
        if (angle < 0f)
            angle += 360f;
        return angle;
    }

    public static Vector2 Lerp(Vector2 a, Vector2 b, Vector2 t)
    {
        // Each axis uses its own factor, and t is not clamped, so factors outside 0..1
        // extrapolate.
        return new Vector2(a.x + (b.x - a.x) * t.x, a.y + (b.y - a.y) * t.y);
    }

    public static Vector2 Mul(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x * b.x, a.y * b.y);
    }

    public static Vector2 Div(Vector2 a, Vector2 b)
    {
        // A zero component in b gives infinity or NaN on that axis, as float division does.
        return new Vector2(a.x / b.x, a.y / b.y);
    }

    public static Vector3 Div(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public static Vector3 Abs(Vector3 v)
    {
        return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
    }

    public static void Swap<T>(ref T a, ref T b)
    {
        T t = a;
        a = b;
        b = t;
    }

    public static void ListSwap<T>(IList<T> list, int i, int j)
    {
        T t = list[i];
        list[i] = list[j];
        list[j] = t;
    }

    public static void SetOpacity(SpriteRenderer renderer, float opacity)
    {
        if (renderer == null)
            return;
        // Color is a struct, so a copy is changed and then assigned back; the alpha of
        // renderer.color cannot be set in place.
        Color c = renderer.color;
        c.a = opacity;
        renderer.color = c;
    }

    /// <summary>The curve's keys as (time, value) pairs.</summary>
    public static Vector2[] SampleCurveKeys(AnimationCurve curve)
    {
        // Only each key's time and value are kept; tangents and weights are dropped. An empty
        // curve gives an empty array.
        Keyframe[] keys = curve.keys;
        Vector2[] result = new Vector2[keys.Length];
        for (int i = 0; i < keys.Length; i++)
            result[i] = new Vector2(keys[i].time, keys[i].value);
        return result;
    }

    /// <summary>Length as a name field counts it: a character outside ASCII counts as two.</summary>
    public static int CalculateStringLengthInAscii(string text)
    {
        if (string.IsNullOrEmpty(text))
            return 0;
        int length = 0;
        for (int i = 0; i < text.Length; i++)
            length += text[i] < 128 ? 1 : 2;
        return length;
    }

    /// <summary>The digits of the text, in order.</summary>
    public static string ExtractNumbers(string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            // Only ASCII 0-9 are kept, so "a1-2b3" gives "123"; other digit forms, such as
            // full-width ones, are dropped.
            if (text[i] >= '0' && text[i] <= '9')
                sb.Append(text[i]);
        }
        return sb.ToString();
    }

    public static string SHA1Encode(string text)
    {
        // Null is hashed as the empty string.
        return SHA1Encode(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }

    public static string SHA1Encode(byte[] data)
    {
        using (SHA1 sha1 = SHA1.Create())
        {
            // SHA-1 gives 20 bytes, written out as 40 lowercase hex characters.
            byte[] hash = sha1.ComputeHash(data);
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
                sb.Append(hash[i].ToString("x2"));
            return sb.ToString();
        }
    }
}
