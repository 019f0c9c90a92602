using UnityEngine;

/// <summary>
/// The shop info HUD, loaded beside the lobby.
/// </summary>
public class ShopInforControl : MonoBehaviour
{
    public static ShopInforControl instance;

    void Awake()
    {
        instance = this;
    }

    public void close()
    {
        Destroy(gameObject);
    }
}
