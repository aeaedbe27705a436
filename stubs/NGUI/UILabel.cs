// Stands in for the UI kit's UILabel: a widget showing text, with its font, size, colours and the
// style of its effect. Nothing is drawn; the printed size is estimated from the text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;
    private Font mFont;
    private int mFontSize = 16;
    private Color mEffectColor = Color.black;
    private Color mGradientTop = Color.white;
    private Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
    private bool mEncoding = true;
    private NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.None;

    /// <summary>The shown text; null is stored as an empty string.</summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public Font font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }

    /// <summary>Whether colour codes in the text are read as colours rather than shown.</summary>
    public bool supportEncoding
    {
        get { return mEncoding; }
        set { mEncoding = value; }
    }

    public NGUIText.SymbolStyle symbolStyle
    {
        get { return mSymbols; }
        set { mSymbols = value; }
    }

    /// <summary>
    /// Size of the printed text in units of the font size: x the widest line (a glyph taken as half
    /// as wide as it is tall), y the number of lines.
    /// </summary>
    public Vector2 relativeSize
    {
        get
        {
            string[] lines = mText.Split('\n');
            int widest = 0;
            foreach (string line in lines)
            {
                widest = Mathf.Max(widest, line.Length);
            }
            return new Vector2(widest * 0.5f, lines.Length);
        }
    }
}
