// Stand-in for NGUI (headless): NGUIMath. Rotation is ignored; widgets have a centred pivot.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// A non-negative modulo: RepeatIndex(-1, 5) is 4.
    /// </summary>
    public static int RepeatIndex(int val, int max)
    {
        if (max < 1)
        {
            return 0;
        }
        val %= max;
        return val < 0 ? val + max : val;
    }

    /// <summary>
    /// Bounds of the active widgets under trans (itself included), in trans's local space.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        bool bAny = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            Vector3 a = ToSpace(w.transform, trans, new Vector3(-w.width * 0.5f, -w.height * 0.5f, 0f));
            Vector3 b = ToSpace(w.transform, trans, new Vector3(w.width * 0.5f, w.height * 0.5f, 0f));
            if (!bAny)
            {
                min = max = a;
                bAny = true;
            }
            min = new Vector3(Mathf.Min(min.x, Mathf.Min(a.x, b.x)), Mathf.Min(min.y, Mathf.Min(a.y, b.y)), 0f);
            max = new Vector3(Mathf.Max(max.x, Mathf.Max(a.x, b.x)), Mathf.Max(max.y, Mathf.Max(a.y, b.y)), 0f);
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>
    /// A point in t's local space carried up to the space of ancestor (the top when ancestor is null).
    /// </summary>
    internal static Vector3 ToSpace(Transform t, Transform ancestor, Vector3 p)
    {
        for (; t != null && t != ancestor; t = t.parent)
        {
            Vector3 s = t.localScale;
            p = t.localPosition + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }
        return p;
    }
}
