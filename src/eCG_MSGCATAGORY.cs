/// <summary>
/// Category bytes; 83, like Message.eBattle, is the battle main type.
/// </summary>
public enum eCG_MSGCATAGORY : byte
{
    CG_CATAGORY_ITEM = 81,
    CG_CATAGORY_BATTLE = 83,
}
