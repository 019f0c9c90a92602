using System.Collections;
using UnityEngine;

/// <summary>
/// The holiday event's sprint panel; while the event is open it calls updateChongciTime once a
/// second, after the challenge countdown has set activityEndTime.
/// </summary>
public class ActivityChongciManager : MonoBehaviour
{
    public static ActivityChongciManager instance;
    public static ActivityMananger._FuncWithNoArgs updateChongciTime;

    public GameObject p_chongci;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(cutChongciTime());
    }

    private IEnumerator cutChongciTime()
    {
        while (ActivityMananger.isOpenActivity == 1)
        {
            if (updateChongciTime != null)
                updateChongciTime();
            yield return new WaitForSeconds(1);
        }
    }

    public void showChongci()
    {
        p_chongci.SetActive(true);
    }
}
