/// <summary>
/// Holds a pair of maximum and current values; the constructor starts the current value at the
/// maximum.
/// </summary>
public class MaxAndNow
{
    public uint max;
    public uint now;
    public MaxAndNow(uint _max)
    {
        now = _max;
        max = _max;
    }
}
