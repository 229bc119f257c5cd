/// <summary>
/// Task subtype sent to the client; 4, as in eTaskMsgType.
/// </summary>
public enum eTask_S2CSubType : byte
{
    GetPrice = 4,
}
