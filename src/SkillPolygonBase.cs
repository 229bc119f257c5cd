using UnityEngine;

/// <summary>
/// Sits on a skill effect prefab and gives its hit shapes, relative to the effect's position. Each
/// child of the prefab is one part: an octagon of m_iSize (the Polygon2(int) size; 65 is a normal
/// ball) scaled by the child's local scale and moved to its local position. A prefab without
/// children is one part, scaled by its own local scale.
/// </summary>
public class SkillPolygonBase : MonoBehaviour
{
    public int m_iSize = 65;

    public Polygon2[] GetPolygons()
    {
        Transform trans = transform;
        if (trans.childCount == 0)
        {
            return new Polygon2[] { MakePolygon(Vector3.zero, trans.localScale) };
        }
        Polygon2[] arrPolys = new Polygon2[trans.childCount];
        for (int i = 0; i < arrPolys.Length; i++)
        {
            Transform child = trans.GetChild(i);
            arrPolys[i] = MakePolygon(child.localPosition, child.localScale);
        }
        return arrPolys;
    }

    private Polygon2 MakePolygon(Vector3 _v3Center, Vector3 _v3Scale)
    {
        Vector2[] arrBase = new Polygon2(m_iSize).Points;
        Vector2[] arrPoints = new Vector2[arrBase.Length];
        for (int i = 0; i < arrPoints.Length; i++)
        {
            arrPoints[i] = new Vector2(arrBase[i].x * _v3Scale.x + _v3Center.x, arrBase[i].y * _v3Scale.y + _v3Center.y);
        }
        return new Polygon2(arrPoints);
    }
}
