using System.Collections;
using UnityEngine;

public static class AceHelper
{
    // Waits that many seconds of scaled time, then calls back.
    public static IEnumerator waitThenCallback(float seconds, System.Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }

    // Maps value from the range from1..to1 linearly onto from2..to2.
    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
