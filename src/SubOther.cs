/// <summary>
/// Subtype 10 is the reply (89,10) to a saved guide step.
/// </summary>
public enum SubOther : byte
{
    eNoviceStep = 10,
}
