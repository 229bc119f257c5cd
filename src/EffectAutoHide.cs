/// <summary>
/// An effect that is hidden rather than destroyed when its time is over, so the pool can show it
/// again.
/// </summary>
public class EffectAutoHide : EffectAutoBase
{
    protected override void OnTimeOver()
    {
        m_obj.SetActive(false);
    }
}
