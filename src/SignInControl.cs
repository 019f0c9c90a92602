/*
 * A day slot that shows itself as got or as today against the current sign day, and pays its gold
 * or gem reward, doubled when asked, before showing it in the GetResControl popup.
 */
using UnityEngine;

/// <summary>
/// One day slot of the sign-in panel and its reward.
/// </summary>
public class SignInControl : MonoBehaviour
{
    public int dayIndex;
    public int type;//0金币 1钻石
    public int count;
    public GameObject i_got;
    public GameObject i_today;

    public void setState(int signDay)
    {
        // Days before signDay show as got and the day equal to it shows as today; later days show
        // neither mark.
        i_got.SetActive(dayIndex < signDay);
        i_today.SetActive(dayIndex == signDay);
    }

    public bool hasGoldType()
    {
        return type == 0;
    }

    public void getRewards(bool isDouble)
    {
        int num = isDouble ? count * 2 : count;
        if (hasGoldType())
        {
            GameBean.addPlayerGolds(num);
        }
        else
        {
            GameBean.addPlayerGems(num);
        }
        // num is passed as both value and count, and the popup prints the count, so doubling day
        // 1's 200 gold shows x400.
        GetResControl.instance.setData(new int[][] { new int[] { type, num, num } });
    }
}
