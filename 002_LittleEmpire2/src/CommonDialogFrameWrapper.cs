using UnityEngine;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// The shared dialog's layout: the message, and the OK, Cancel and two feature buttons, each
/// shown when the frame asks for it, with the frame's texts (OK keeps its own without one).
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

    void InitCommonDialog(CommonDialogFrame frame)
    {
        Message.text = frame.message;
        OkButton.SetActive(frame.ShowOkButton);
        if (!string.IsNullOrEmpty(frame.ConfirmText))
        {
            OkLabel.text = frame.ConfirmText;
        }
        CancelButton.SetActive(frame.ShowCancelButton);
        CancelLabel.text = frame.CancelText;
        Feature1Button.SetActive(!string.IsNullOrEmpty(frame.Feature1Text));
        Feature1Label.text = frame.Feature1Text;
        Feature2Button.SetActive(!string.IsNullOrEmpty(frame.Feature2Text));
        Feature2Label.text = frame.Feature2Text;
    }
}
