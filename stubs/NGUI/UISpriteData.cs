// Stands in for the UI kit's UISpriteData: one sprite of an atlas, with its slice borders.
public class UISpriteData
{
    public string name;
    public int borderLeft;
    public int borderRight;
    public int borderTop;
    public int borderBottom;
}
