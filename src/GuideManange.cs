using UnityEngine;

/// <summary>
/// The tutorial's saved step.
/// </summary>
public class GuideManange
{
    public static int guideStep;

    public static void readGuideSave()
    {
        guideStep = PlayerPrefs.GetInt("guideStep", 0);
    }
}
