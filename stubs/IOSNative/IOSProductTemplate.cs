// Stand-in for the iOS Native store plugin (IOSProductTemplate): a product loaded from the store.
public class IOSProductTemplate
{
    public string id;
    public string localizedPrice;
}
