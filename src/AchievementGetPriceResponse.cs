/// <summary>
/// What claiming an achievement prize gave: currencies, cards and items, as an activity prize.
/// </summary>
public class AchievementGetPriceResponse : ActivityGetPriceResponse
{
    public AchievementGetPriceResponse(uint dwMoney, uint dwDiamond, uint pvpPoint, uint sPoint, uint fPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum)
        : base(dwMoney, dwDiamond, pvpPoint, sPoint, fPoint, cards, items, itemsNum)
    {
    }
}
