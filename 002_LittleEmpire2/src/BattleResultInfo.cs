/// <summary>
/// Holds the values of one battle result; every field starts at zero, and the constructor sets
/// three of them explicitly.
/// </summary>
public class BattleResultInfo
{
    public int Result;

    public int DropStar;

    public int HpPercent;

    public int BoxId;

    public int Gid;

    public int Level;

    public int Count;

    public int Quality;

    public BattleResultInfo()
    {
        this.DropStar = 0;
        this.BoxId = 0;
        this.HpPercent = 0;
    }
}
