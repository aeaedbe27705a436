// Stands in for the UI kit's NGUIText: text settings shared by labels.
public static class NGUIText
{
    /// <summary>How emoticon symbols in a label's text are shown.</summary>
    public enum SymbolStyle
    {
        None
    }
}
