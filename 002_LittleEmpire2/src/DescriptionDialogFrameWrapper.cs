using UnityEngine;

/// <summary>
/// The description dialog's layout: the title and the text the frame shows (a server notification,
/// the power ranking's explanation).
/// </summary>
public class DescriptionDialogFrameWrapper : MonoBehaviour
{
    public UILabel Title;
    public UILabel Description;

    void SetTitle(string title)
    {
        Title.text = title;
    }

    void SetDescription(string description)
    {
        Description.text = description;
    }
}
