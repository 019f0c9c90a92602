using UnityEngine;

/// <summary>
/// Achievement tasks: each task's progress is kept in PlayerPrefs under its id.
/// </summary>
public class TaskShop
{
    /// <summary>
    /// isCover sets the progress to value; otherwise value is added to it.
    /// </summary>
    public static void updateAchievementTask(string taskId, int value, bool isCover = true)
    {
        PlayerPrefs.SetInt(taskId, isCover ? value : PlayerPrefs.GetInt(taskId, 0) + value);
    }
}
