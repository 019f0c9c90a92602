using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The market bar, kept with FrameworkInit: gold and gems, the level-up effect, the free-gem ad's
/// cooldown, the value pack's countdown and the event gift pack's button.
/// </summary>
public class MarketControl : MonoBehaviour
{
    public static MarketControl instance;

    public GameObject p_ui;
    public Text t_golds;
    public Text t_gems;
    public GameObject eff_levelUp;
    public Text t_freeGemTime;
    public Text t_chaozhiLibaoTime;
    public GameObject b_sdjLibao;
    private Coroutine cor_freeGemTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        updateUI();
    }

    public static void updateUI()
    {
        instance.t_golds.text = GameBean.playerGolds + "";
        instance.t_gems.text = GameBean.playerGems + "";
    }

    public static void updateLevelUp_Eff()
    {
        instance.eff_levelUp.SetActive(true);
    }

    /// <summary>
    /// Counts down the free-gem ad's cooldown, GameBean.cdTime minutes from GameBean.adCdTime;
    /// isRestart first starts it again from now.
    /// </summary>
    public void doCountFreeGemTime(bool isRestart)
    {
        if (isRestart)
        {
            GameBean.adCdTime = DateTime.Now;
            GameBean.saveAdValuesData();
        }
        if (cor_freeGemTime != null)
            StopCoroutine(cor_freeGemTime);
        cor_freeGemTime = StartCoroutine(countFreeGemTime());
    }

    private IEnumerator countFreeGemTime()
    {
        TimeSpan time;
        while ((time = GameBean.adCdTime.AddMinutes(GameBean.cdTime) - DateTime.Now).TotalSeconds > 0)
        {
            t_freeGemTime.text = toText(time);
            yield return new WaitForSeconds(1);
        }
        t_freeGemTime.text = "免费";
    }

    /// <summary>
    /// While the value pack shows (state 0), counts down to chaozhiLibaoTime, then ends it.
    /// </summary>
    public void doCutChaozhiLibaoTime()
    {
        StartCoroutine(cutChaozhiLibaoTime());
    }

    private IEnumerator cutChaozhiLibaoTime()
    {
        while (GameBean.showChaozhiLibaoState == 0)
        {
            TimeSpan time = GameBean.chaozhiLibaoTime - DateTime.Now;
            if (time.TotalSeconds <= 0)
            {
                GameBean.showChaozhiLibaoState = 1;
                GameBean.saveChaozhiLibao();
                break;
            }
            t_chaozhiLibaoTime.text = toText(time);
            yield return new WaitForSeconds(1);
        }
    }

    private static string toText(TimeSpan time)
    {
        return ((int)time.TotalHours).ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
    }

    public void closeSDJLibao()
    {
        b_sdjLibao.SetActive(false);
    }
}
