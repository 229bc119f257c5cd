/// <summary>
/// Item message subtype, a byte; 10 pairs with CG_CATAGORY_ITEM (81).
/// </summary>
public enum eITEM : byte
{
    ITEM_CARDRANKUP_ACK = 10,
}
