/*
 * Base for movers: GetMovement yields the next position, and OverTarget defaults to false.
 */
using UnityEngine;

public abstract class ObjMover
{
    public abstract Vector2 GetMovement();
    public virtual bool OverTarget
    {
        get
        {
            return false;
        }
    }
}
