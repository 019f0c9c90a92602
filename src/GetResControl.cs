using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that shows what the player just got.
/// </summary>
public class GetResControl : MonoBehaviour
{
    public static GetResControl instance;

    public GameObject p_getRes;
    public Text t_res;
    private string[] str_type = new string[] { "金币", "钻石", "出水道具", "难度减一道具", "坏牌换新道具" };

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// res: one {type, value, count} entry per reward; type 0 gold, 1 gems, 2 to 4 the three props.
    /// </summary>
    public void setData(int[][] res)
    {
        string str = "";
        for (int i = 0; i < res.Length; i++)
        {
            str += (i > 0 ? "\n" : "") + str_type[res[i][0]] + "x" + res[i][2];
        }
        t_res.text = str;
        p_getRes.SetActive(true);
    }
}
