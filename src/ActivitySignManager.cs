/*
 * Tracks a daily sign-in over slots 0 to 17 that pays gems. signDay counts claimed slots,
 * isSignToDay blocks a second claim on the same day, and signTime records the last claim. Awake
 * restores these from PlayerPrefs under keys owned by ActivityMananger and clears the daily flag
 * once a new day has begun; updateState then redraws the slots, button, glow and arrow. getAwarde
 * pays 3 gems for a normal slot or more for the box slots 5, 11 and 17, then saves. Tapping a box
 * previews its amount in a popup tweened with DOTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ActivitySignManager : MonoBehaviour
{
    public static int signDay = 0;
    public static int isSignToDay = 0;
    public static DateTime signTime;

    public UnityEngine.UI.Image[] img_backList;
    public Sprite spx_notGet;
    public Sprite spx_get;

    public GameObject b_get;
    public GameObject eff_daiqiandao;
    public GameObject eff_box_1;
    public GameObject eff_box_2;
    public GameObject eff_box_3;
    public GameObject eff_getNormal;
    public Transform trans_arrow;

    public Text t_time;

    public GameObject view_awarde;
    public Text t_awarde;
    private Coroutine cor_showAwarde;

    public void Awake()
    {
        signDay = PlayerPrefs.GetInt(ActivityMananger.prefs_signDay, 0);
        isSignToDay = PlayerPrefs.GetInt(ActivityMananger.prefs_isSignToDay, 0);
        // Stored as a tick count; the default of 0 gives the minimum DateTime, so a first run
        // counts as a new day.
        signTime = new DateTime(long.Parse(PlayerPrefs.GetString(ActivityMananger.prefs_signTime, "0")));
        // Compares against midnight of the claim day. A claim at 23:00 checked at 10:00 the next
        // morning gives 1 day and resets the flag, while any time the same day gives 0.
        DateTime temp = new DateTime(signTime.Year, signTime.Month, signTime.Day, 0, 0, 0);
        if (FrameworkInit.nowTime.Subtract(temp).Days > 0)
        {
            isSignToDay = 0;
        }
        updateState();
        // The countdown hooks onto the chongci manager's timer event and is removed in OnDestroy.
        ActivityChongciManager.updateChongciTime += updateTime;
    }

    public void OnDestroy()
    {
        ActivityChongciManager.updateChongciTime -= updateTime;
    }

    public static void saveSignData()
    {
        PlayerPrefs.SetInt(ActivityMananger.prefs_signDay, signDay);
        PlayerPrefs.SetInt(ActivityMananger.prefs_isSignToDay, isSignToDay);
        PlayerPrefs.SetString(ActivityMananger.prefs_signTime, signTime.Ticks + "");
    }

    public void updateState()
    {
        view_awarde.SetActive(false);
        // Claims are finished once signDay passes 17, which hides the button.
        if (isSignToDay == 1 || signDay > 17)
        {
            b_get.SetActive(false);
            trans_arrow.gameObject.SetActive(false);
        }
        else
        {
            b_get.SetActive(true);
        }

        for (int i = 0; i < img_backList.Length; i++)
        {
            if (img_backList[i] != null)
            {
                // Box slots keep their own sprite.
                if (i == 5 || i == 11 || i == 17)
                    continue;

                if (i < signDay)
                {
                    img_backList[i].sprite = spx_get;
                }
                else
                {
                    img_backList[i].sprite = spx_notGet;
                }
            }
        }

        // The glow marks the next normal slot only; box days and already-claimed days hide it.
        if (isSignToDay == 1 || signDay == 5 || signDay == 11 || signDay >= 17)
        {
            eff_daiqiandao.SetActive(false);
        }
        else
        {
            eff_daiqiandao.SetActive(true);
            eff_daiqiandao.transform.position = img_backList[signDay].transform.parent.position;
        }
        // After the last slot is claimed there is no slot for the hidden arrow to point at.
        if (signDay <= 17)
            trans_arrow.position = img_backList[signDay].transform.parent.position;
    }

    /// <summary>
    /// Pays for slot signDay: 20, 25 or 35 gems for boxes 5, 11 and 17, and 3 for any other slot.
    /// The effect is parented beside the glow. Boxes 1 and 2 go to the world origin, box 3 goes to
    /// its prefab's position, and a normal claim lands on its slot.
    /// </summary>
    public void getAwarde()
    {
        if (isSignToDay == 1)
            return;

        int getNum = 0;
        GameObject go = null;

        if (signDay == 5)
        {
            getNum = 20;
            //自定义事件
            TRPlatform.StatisticsCustomEvent("getSign_box_1");

            go = Instantiate(eff_box_1);

            go.transform.SetParent(eff_daiqiandao.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.position = Vector3.zero;
        }
        else if (signDay == 11)
        {
            getNum = 25;
            //自定义事件
            TRPlatform.StatisticsCustomEvent("getSign_box_2");

            go = Instantiate(eff_box_2);

            go.transform.SetParent(eff_daiqiandao.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.position = Vector3.zero;
        }
        else if (signDay == 17)
        {
            getNum = 35;
            //自定义事件
            TRPlatform.StatisticsCustomEvent("getSign_box_3");

            go = Instantiate(eff_box_3);

            go.transform.SetParent(eff_daiqiandao.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.position = eff_box_3.transform.position;
        }
        else
        {
            getNum = 3;

            go = Instantiate(eff_getNormal);
            go.transform.SetParent(eff_daiqiandao.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.position = img_backList[signDay].transform.parent.position;
        }
        GameBean.addPlayerGems(getNum, false);

        // One row shaped like ActivityMananger's rewards: type 1 (gems), then the amount in both
        // the value and the count places.
        int[][] getRes = new int[][] { new int[3] { 1, getNum, getNum } };
        GetResControl.instance.setData(getRes);

        // The claim is marked, counted and timestamped before the redraw, so updateState hides the
        // button.
        isSignToDay = 1;
        signDay++;
        signTime = FrameworkInit.nowTime;
        updateState();
        GameBean.savePlayerData();
        saveSignData();
    }


    /// <summary>
    /// Preview only; indices other than 5, 11 and 17 show 0.
    /// </summary>
    public void OnClick_box(int index)
    {
        int getNum = 0;
        if (index == 5)
        {
            getNum = 20;
        }
        else if (index == 11)
        {
            getNum = 25;
        }
        else if (index == 17)
        {
            getNum = 35;
        }

        t_awarde.text = "" + getNum;
        // Stops a running preview, so a new tap restarts the popup instead of overlapping it.
        if (cor_showAwarde != null)
            StopCoroutine(cor_showAwarde);
        cor_showAwarde = StartCoroutine(showAwardeTips(index));
    }

    /// <summary>
    /// DOKill drops tweens still running on the popup. It then pops in over 0.5 s with OutBack, 0.3
    /// above the slot, stays 2 s, and shrinks to 0 before hiding.
    /// </summary>
    private IEnumerator showAwardeTips(int index)
    {
        Vector3 vec3 = img_backList[index].transform.position;
        view_awarde.transform.DOKill();
        view_awarde.transform.position = new Vector3(vec3.x, vec3.y + 0.3f, 0);
        view_awarde.SetActive(true);
        view_awarde.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(2f);
        view_awarde.transform.DOScale(0f, 0.5f).OnComplete(() => view_awarde.SetActive(false));
    }

    /// <summary>
    /// Shows the hours and minutes left until the last activity window ends, in the same format as
    /// ActivityMananger's timer.
    /// </summary>
    private void updateTime()
    {
        t_time.text = ((int)ActivityMananger.activityEndTime.TotalHours).ToString("00") + "小时" + ActivityMananger.activityEndTime.Minutes.ToString("00") + "分钟";
    }
}
