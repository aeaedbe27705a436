using UnityEngine;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// The shared dialog's layout: the message, and the OK, Cancel and two feature buttons, each
/// shown when the frame asks for it, with the frame's texts (OK and Cancel keep their own without one). A
/// dialog with custom button texts labels its feature buttons with them, and then the OK and
/// Cancel strings name the feature buttons' icons and the feature strings their counts; the
/// third custom text labels OK.
/// </summary>
public class CommonDialogFrameWrapper : MonoBehaviour
{
    public UILabel Message;
    public GameObject OkButton;
    public UILabel OkLabel;
    public GameObject CancelButton;
    public UILabel CancelLabel;
    public GameObject Feature1Button;
    public UILabel Feature1Label;
    public GameObject Feature2Button;
    public UILabel Feature2Label;
    public UISprite Feature1Icon;
    public UILabel Feature1Count;
    public UISprite Feature2Icon;
    public UILabel Feature2Count;

    void InitCommonDialog(CommonDialogFrame frame)
    {
        bool custom = !string.IsNullOrEmpty(frame.CustomButtonTexts[0]) || !string.IsNullOrEmpty(frame.CustomButtonTexts[1]);
        Message.text = frame.message;
        OkButton.SetActive(frame.ShowOkButton);
        if (!string.IsNullOrEmpty(frame.CustomButtonTexts[2]))
        {
            OkLabel.text = frame.CustomButtonTexts[2];
        }
        else if (!custom && !string.IsNullOrEmpty(frame.ConfirmText))
        {
            OkLabel.text = frame.ConfirmText;
        }
        CancelButton.SetActive(frame.ShowCancelButton && !custom);
        if (!string.IsNullOrEmpty(frame.CancelText))
        {
            CancelLabel.text = frame.CancelText;
        }
        Feature1Button.SetActive(!string.IsNullOrEmpty(frame.Feature1Text));
        Feature1Label.text = custom ? frame.CustomButtonTexts[0] : frame.Feature1Text;
        Feature1Icon.spriteName = custom ? frame.ConfirmText : string.Empty;
        Feature1Count.text = custom ? frame.Feature1Text : string.Empty;
        Feature2Button.SetActive(!string.IsNullOrEmpty(frame.Feature2Text));
        Feature2Label.text = custom ? frame.CustomButtonTexts[1] : frame.Feature2Text;
        Feature2Icon.spriteName = custom ? frame.CancelText : string.Empty;
        Feature2Count.text = custom ? frame.Feature2Text : string.Empty;
    }
}
