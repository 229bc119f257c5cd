// Stand-in for the iOS Native store plugin (IOSStoreKitResult): the outcome of a purchase.
// Compiled into the game assembly because State uses the game's InAppPurchaseState enum.
public class IOSStoreKitResult : ISN_Result
{
    public InAppPurchaseState State;
    public string Receipt = string.Empty;

    public IOSStoreKitResult(InAppPurchaseState state, string errorDescription) : base(errorDescription)
    {
        State = state;
    }
}
