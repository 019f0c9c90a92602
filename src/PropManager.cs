/// <summary>
/// The props chosen for the next level.
/// </summary>
public class PropManager
{
    public static bool[] selectPropList = new bool[3];
}
