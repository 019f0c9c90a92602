/*
 * Fills the level and exp texts once on Start, and updateHUD can be called again to refresh them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby: shows the player's level and exp.
/// </summary>
public class LobbyControl : MonoBehaviour
{
    public static LobbyControl instance;
    public static bool signDone;

    public Text t_level;
    public Text t_exp;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        updateHUD();
    }

    public void updateHUD()
    {
        // playerLv counts from 0, so a stored 0 shows Lv.1.
        t_level.text = "Lv." + (GameBean.playerLv + 1);
        t_exp.text = GameBean.playerExp + "/" + GameData.playerlvData.getNextLvExp();
    }
}
