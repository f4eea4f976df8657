using UnityEngine;

/// <summary>
/// Easing for values driven by Time.time.
/// </summary>
public class sTween
{
    /// <summary>
    /// Back ease-in from start to end over duration seconds since timeStart. It is not clamped, so
    /// past the duration the value goes on beyond end.
    /// </summary>
    public static float backEaseIn(float start, float end, float timeStart, float duration)
    {
        float t = (Time.time - timeStart) / duration;
        float s = 1.70158f;
        return (end - start) * t * t * ((s + 1) * t - s) + start;
    }
}
