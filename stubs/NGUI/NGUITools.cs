// Stand-in for NGUI (headless): NGUITools.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A copy of prefab under parent, at its origin with identity rotation and scale and the
    /// parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// Adds adjustment to the depth of every panel under go, or of every widget when there is no
    /// panel. Returns 1 for panels, 2 for widgets, 0 when there was neither.
    /// </summary>
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        if (go == null)
        {
            return 0;
        }
        UIPanel[] arrPanels = go.GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in arrPanels)
        {
            panel.depth += adjustment;
        }
        if (arrPanels.Length > 0)
        {
            return 1;
        }
        UIWidget[] arrWidgets = go.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget widget in arrWidgets)
        {
            widget.depth += adjustment;
        }
        return arrWidgets.Length > 0 ? 2 : 0;
    }
}
