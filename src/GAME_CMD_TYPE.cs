/// <summary>
/// Byte-sized card command code; 81 is also CG_CATAGORY_ITEM in eCG_MSGCATAGORY.
/// </summary>
public enum GAME_CMD_TYPE : byte
{
    GAME_CMD_CARD = 81,
}
