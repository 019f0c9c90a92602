/// <summary>
/// One shop's name (0 Chinese, 1 English) and the player level that unlocks it.
/// </summary>
public class ShopData
{
    public string[] name;
    public int unlockLv;
}
