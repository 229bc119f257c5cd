/// <summary>
/// Numbers the slot containers from 0 to 6, with SI_MAX_CONTAINERINDEX, 6, as the highest.
/// </summary>
public enum eSlotContainerIndex
{
    SI_CARDINVENTORY = 0,
    SI_ARMSSYMBOLINVENTORY = 1,
    SI_KITS = 2,
    SI_MAIL = 3,
    SI_MAX = 4,
    SI_EQUIPMENT = 5,
    SI_MAX_CONTAINERINDEX = 6,
}
