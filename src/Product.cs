/// <summary>
/// Serializable store item: its product ID and whether it is consumable.
/// </summary>
[System.Serializable]
public class Product
{
    public string productId;
    public ProductType type;
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
