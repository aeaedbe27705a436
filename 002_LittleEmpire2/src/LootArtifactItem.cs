/// <summary>
/// Extends LotteryItem with a public soulId and calls SetNumberVisible(false) once in Start.
/// </summary>
public class LootArtifactItem : LotteryItem
{
    public int soulId;

    void Start()
    {
        SetNumberVisible(false);
    }

    void Update()
    {
        
    }
}
