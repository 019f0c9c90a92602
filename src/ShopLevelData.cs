/// <summary>
/// One shop's levels.
/// </summary>
public class ShopLevelData
{
    public int[] levelIndex;
}
