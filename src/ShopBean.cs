/// <summary>
/// One shop's saved progress: its state and the stars of each level. The upgrade table comes from
/// GameData and is not saved.
/// </summary>
public class ShopBean
{
    public int index;
    public int shopState = -1;//-1未解锁 0可解锁 1已开启
    public int[] level_complete;//每关星数
    private int[] upgradeList;

    public ShopBean()
    {
    }

    public ShopBean(int[] list, int levelCount, int index)
    {
        upgradeList = list;
        level_complete = new int[levelCount];
        this.index = index;
    }

    public void setShopState(int state)
    {
        shopState = state;
    }

    public void setLevelAll3Star()
    {
        for (int i = 0; i < level_complete.Length; i++)
        {
            level_complete[i] = 3;
        }
    }

    public int getUnlockCondition()
    {
        return GameData.shopDataList[index].unlockLv;
    }

    /// <summary>
    /// The number of passed levels.
    /// </summary>
    public int getOpenProgress()
    {
        int count = 0;
        for (int i = 0; i < level_complete.Length; i++)
        {
            if (level_complete[i] > 0)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// After a load from JSON, takes back the upgrade table from GameData by the shop's index.
    /// </summary>
    public void setData()
    {
        upgradeList = GameData.instance.shopUpgradeList[index].list;
    }
}
