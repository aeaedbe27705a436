/// <summary>
/// Plain data holder for an alliance's id, level and count.
/// </summary>
public class AllianceItemData
{
    public int id;
    public int level;
    public int count;
}
