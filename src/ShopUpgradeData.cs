/// <summary>
/// One shop's upgrade table: the price of each upgrade.
/// </summary>
public class ShopUpgradeData
{
    public int[] list;
}
