using UnityEngine;

/// <summary>
/// The HUD over a level being played.
/// </summary>
public class GameHUD : MonoBehaviour
{
    public static GameHUD instance;

    void Awake()
    {
        instance = this;
    }
}
