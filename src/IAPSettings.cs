/// <summary>
/// One purchasable product: its id and price, and what it grants (gems, and a count of each of
/// the three props).
/// </summary>
[System.Serializable]
public class IAPSettings
{
    public string productId;
    public int price;
    public int gems;
    public int propCount;
}
