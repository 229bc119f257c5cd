/// <summary>
/// Task command subtypes 0 and 3, each sent as one byte.
/// </summary>
public enum eTaskCommand : byte
{
    ePBTC_INITTASKINFO_SYN = 0,
    ePBTC_GIVETASKPRIZE_SYN = 3,
}
