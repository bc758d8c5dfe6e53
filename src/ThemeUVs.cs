/*
 * Names a theme texture region by its UV offset and size, which default to zero and one.
 */
using UnityEngine;

public class ThemeUVs {

    public string name = string.Empty;
    public Vector2 UVs = Vector2.zero;
    public Vector2 dimension = Vector2.one;
}
