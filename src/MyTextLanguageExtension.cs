using UnityEngine;

/// <summary>
/// Sits beside a Text and holds that text in each language (0 Chinese, 1 English).
/// </summary>
public class MyTextLanguageExtension : MonoBehaviour
{
    public string[] str_language;

    public string getStr()
    {
        return str_language[GameBean.gameLanguage];
    }
}
