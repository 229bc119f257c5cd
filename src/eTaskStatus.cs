/// <summary>
/// Byte-sized task states in rising order: None 0, Progress 1, Complete 2, then Gainprize 3.
/// </summary>
public enum eTaskStatus : byte
{
    eTaskStatus_None = 0,
    eTaskStatus_Progress = 1,
    eTaskStatus_Complete = 2,
    eTaskStatus_Gainprize = 3,
}
