/// <summary>
/// Item replies under category 81; a NAK follows its ACK.
/// </summary>
public enum eCG_ITEM : byte
{
    CG_ITEM_CARDRECRUIT_ACK = 1,
    CG_ITEM_CARDDEVOUR_ACK = 4,
    CG_ITEM_CARDINTENSIFY_ACK = 7,
    CG_ITEM_CARDSELL_ACK = 13,
    CG_ITEM_CARDSELL_NAK = 14,
    CG_ITEM_EQUIPBAPTIZE_ACK = 16,
    CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK = 21,
    CG_ITEM_USE_ACK = 24,
}
