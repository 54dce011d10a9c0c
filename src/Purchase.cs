/// <summary>
/// Plain data for one purchase record; InAppStore reads productId for its error messages.
/// </summary>
public class Purchase
{
    public string orderId;
    public string purchaseToken;
    public string payload;
    public string packageName;
    public int purchaseState;
    public string purchaseTime;
    public string productId;
    public string json;
}
