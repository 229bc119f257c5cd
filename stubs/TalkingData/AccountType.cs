// Stand-in for the TalkingData game-analytics SDK (AccountType): the member the game uses.
public enum AccountType
{
    TYPE1,
}
