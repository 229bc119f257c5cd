/// <summary>
/// Task message subtype, a byte whose one value is 4.
/// </summary>
public enum eTaskMsgType : byte
{
    MSG_CG_TASK_GIVETASKPRIZE_ACK = 4,
}
