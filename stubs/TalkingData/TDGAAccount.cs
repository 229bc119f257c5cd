// Stand-in for the TalkingData game-analytics SDK (TDGAAccount): keeps nothing, sends nothing.
public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type)
    {
    }

    public void SetGameServer(string gameServer)
    {
    }

    public void SetAccountName(string accountName)
    {
    }

    public void SetLevel(int level)
    {
    }
}
