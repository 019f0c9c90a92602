using UnityEngine;
using LitJson;

/// <summary>
/// The game's config, read from one data file: each shop's upgrade table, levels, name and unlock
/// level, and the exp table of the player levels.
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData instance;
    public TextAsset ta_gameData;

    public ShopUpgradeData[] shopUpgradeList;
    public static ShopLevelData[] levelDataList;
    public static PlayerLvData playerlvData;
    public static ShopData[] shopDataList;

    void Awake()
    {
        instance = this;
        JsonData data = JsonMapper.ToObject(ta_gameData.text);
        shopUpgradeList = JsonMapper.ToObject<ShopUpgradeData[]>(data["shopUpgradeList"].ToJson());
        levelDataList = JsonMapper.ToObject<ShopLevelData[]>(data["levelDataList"].ToJson());
        playerlvData = JsonMapper.ToObject<PlayerLvData>(data["playerlvData"].ToJson());
        shopDataList = JsonMapper.ToObject<ShopData[]>(data["shopDataList"].ToJson());
    }
}
