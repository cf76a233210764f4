using UnityEngine;

/// <summary>
/// Cached vectors, so callers do not build a new one each time.
/// </summary>
public static class Vector3Extension
{
    public static readonly Vector3 one = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
}
