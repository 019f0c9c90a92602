/// <summary>
/// The event's level targets: after a header row, one tab-separated row per chapter*5+level with
/// the target golds and the target type (-1 for none).
/// </summary>
public class LevelData
{
    public int[] targetGolds;
    public int[] targetType;

    public LevelData(string text)
    {
        string[] lines = MyTools.splitTxt(text);
        targetGolds = new int[lines.Length - 1];
        targetType = new int[lines.Length - 1];
        for (int i = 1; i < lines.Length; i++)
        {
            string[] strs = lines[i].Split('\t');
            targetGolds[i - 1] = int.Parse(strs[0]);
            targetType[i - 1] = int.Parse(strs[1]);
        }
    }
}
