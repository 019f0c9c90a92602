using System;

public class MyTools
{
    /// <summary>
    /// The text's non-empty lines, for \n and \r\n alike.
    /// </summary>
    public static string[] splitTxt(string text)
    {
        return text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
    }
}
