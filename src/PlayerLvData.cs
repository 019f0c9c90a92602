/// <summary>
/// The exp that each player level needs to reach the next one.
/// </summary>
public class PlayerLvData
{
    public int[] exp;

    public int getNextLvExp()
    {
        return exp[GameBean.playerLv];
    }
}
