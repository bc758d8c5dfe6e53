// Stand-in for NGUI's NGUITools (child creation, component lookup) and NGUIDebug (log lines).
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab (or a new empty object) made a child of parent, at its origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject("GameObject");
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }

    /// <summary>The object's component of type T, added first when there is none.</summary>
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }
}

public class NGUIDebug : MonoBehaviour
{
    /// <summary>Writes the values, separated by commas, as one log line.</summary>
    public static void Log(params object[] objs)
    {
        Debug.Log(objs == null ? "null" : string.Join(", ", objs));
    }
}

/// <summary>Small number helpers shared by the stand-ins.</summary>
internal static class PluginMath
{
    public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static int Round(float v) { return (int)System.Math.Round(v); }
}
