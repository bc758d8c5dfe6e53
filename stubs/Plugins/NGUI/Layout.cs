// Stand-in for NGUI's layout helpers UIGrid, UITable and UIScrollView: children are placed in a plain
// grid of local positions; the scroll view moves its own local position.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>Cells per row (or column); 0 puts every child on one line.</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    bool mReposition;

    /// <summary>Asks for a Reposition on the next update.</summary>
    public bool repositionNow { set { mReposition = value; } }

    protected void Update()
    {
        if (!mReposition) return;
        mReposition = false;
        Reposition();
    }

    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> children = ActiveChildren(transform);
        for (int i = 0; i < children.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            float z = children[i].localPosition.z;
            children[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cell * cellWidth, -line * cellHeight, z)
                : new Vector3(line * cellWidth, -cell * cellHeight, z);
        }
    }

    internal static List<Transform> ActiveChildren(Transform parent)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.gameObject.activeSelf) list.Add(child);
        }
        return list;
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Cells per row; 0 stacks every child in one column.</summary>
    public int columns = 0;
    public Vector2 padding = Vector2.zero;

    /// <summary>Rows and columns as wide and high as the largest child widget.</summary>
    public virtual void Reposition()
    {
        List<Transform> children = UIGrid.ActiveChildren(transform);
        float w = 0f, h = 0f;
        foreach (Transform child in children)
        {
            UIWidget widget = child.GetComponent<UIWidget>();
            if (widget == null) continue;
            w = System.Math.Max(w, widget.width);
            h = System.Math.Max(h, widget.height);
        }
        w += 2f * padding.x;
        h += 2f * padding.y;
        for (int i = 0; i < children.Count; i++)
        {
            int row = columns > 0 ? i / columns : i;
            int col = columns > 0 ? i % columns : 0;
            children[i].localPosition = new Vector3(col * w, -row * h, children[i].localPosition.z);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    bool mHasStart;
    Vector3 mStart;

    void Remember()
    {
        if (mHasStart) return;
        mHasStart = true;
        mStart = transform.localPosition;
    }

    /// <summary>Moves the scrolled content by the given offset.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Remember();
        transform.localPosition = transform.localPosition + absolute;
    }

    /// <summary>Back to where the content was before it was first scrolled.</summary>
    public void ResetPosition()
    {
        Remember();
        transform.localPosition = mStart;
    }

    /// <summary>The blank content has no bounds to keep it in, so nothing moves.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        return false;
    }
}
