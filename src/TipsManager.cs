using UnityEngine;
using DG.Tweening;

/// <summary>
/// The lobby's popups: the level-up panel, the sign-in panel, and the cloud of the transitions.
/// </summary>
public class TipsManager : MonoBehaviour
{
    public static TipsManager instance;

    public GameObject p_levelUp;
    public GameObject p_sign;
    public CloudControl cloud;

    void Awake()
    {
        instance = this;
    }

    public void showLevelUp()
    {
        p_levelUp.SetActive(true);
    }

    public void closeSign()
    {
        p_sign.SetActive(false);
    }

    /// <summary>
    /// Moves the cloud off the screen, then hides it.
    /// </summary>
    public void outCloud()
    {
        cloud.transform.DOLocalMove(new Vector3(-Screen.width, 0f, 0f), 0.5f).OnComplete(cloud.disableGameObject);
    }
}
