using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's scenes by name, in place of the current ones or beside them.
/// </summary>
public class LoadLevel
{
    public enum SceneName { Lobby, Game, GameHUD, ShopInforHUD }

    public static void loadNewScene(string name)
    {
        SceneManager.LoadScene(name, LoadSceneMode.Single);
    }

    public static void loadSceneAdd(string name)
    {
        SceneManager.LoadScene(name, LoadSceneMode.Additive);
    }

    /// <summary>
    /// Loads name in place of the current scenes, then hudName beside it where one is given.
    /// </summary>
    public static void loadSceneLoadingHUD(string name, string hudName = null)
    {
        loadNewScene(name);
        if (hudName != null)
        {
            loadSceneAdd(hudName);
        }
    }
}
