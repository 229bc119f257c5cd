/// <summary>
/// Banner placement with TOP as 0, the default value, and BOTTOM as 1.
/// </summary>
public enum iAdGravity
{
    TOP = 0,
    BOTTOM = 1,
}
