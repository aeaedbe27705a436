/*
 * Checks a formation name as it is typed and submits it. OnTextValidate accepts only ASCII letters
 * and characters in the regex's range. It drops a character if the name's weighted length would go
 * past 12, where characters up to 'z' count 1 and others count 2. OnTextChange keeps
 * m_strInputName in step with the label, and that stored text is what the length check measures.
 * OnConfirmCreate passes the label's text on unless it is empty.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using LittleEmpire2;

public class FormationSetNameFrameWrapper : MonoBehaviour {
    private const int MAX_DECITED_DIGITS = 12;
    private const int MIN_NAME_LENGTH = 4;
    private string m_strInputName = string.Empty;
    public UIInput InputName;
    Regex regex = new Regex("[一-龥]");

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    bool CheckValidChar(char ch) {
        if ('A' <= ch && ch <= 'Z')
            return true;
        else if ('a' <= ch && ch <= 'z')
            return true;
        else if (regex.IsMatch(ch.ToString()))
            return true;
        else
            return false;
    }

    int   CalculateLength(char ch) {
        // For example, "ab" plus two characters beyond 'z' weighs 1 + 1 + 2 + 2 = 6.
        if (ch <=  'z')
            return 1;
        else
            return 2;
    }

    int   CalculateTotalLength(string str) {
        char[] chars = str.ToCharArray();
        int iLength = 0;
        foreach (char ch in chars)
            iLength += CalculateLength(ch);
        return iLength;
    }

    char OnTextValidate(string text, int charIndex, char addedChar) {
        if (CheckValidChar(addedChar))
        {
            // With the name at weight 11, a letter brings it to 12 and is accepted, while a
            // weight-2 character would make 13 and is dropped; returning '\0' rejects the
            // character.
            if (CalculateTotalLength(m_strInputName) + CalculateLength(addedChar) <= MAX_DECITED_DIGITS)
                return addedChar;
            else
            {
                LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_745"));
                return '\0';
            }
        }
        else
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_741"));
            return '\0';
        }
    }

    void InitUI() {
        InputName.defaultText = LittleEmpire2.GameLogic.UI.FormationSetNameFrame.formationName;
    }

    void OnTextChange() {
        m_strInputName = InputName.label.text;
        // Cuts the text at the first '|' after index 0; for example, "ab|" becomes "ab", while a
        // lone '|' at index 0 is left as is.
        if (m_strInputName.IndexOf('|')>0)
        {
            m_strInputName = m_strInputName.Remove(m_strInputName.IndexOf('|', 1));
        }
    }

    void OnConfirmCreate() {
        string strText = InputName.label.text;
        if(string.IsNullOrEmpty(strText))
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("Please_input_information_name"));
            return;
        }
        // Only an empty name is refused here; any other label text is passed on as is.
        LittleEmpire2.GameLogic.UI.FormationSetNameFrame.instance.FormationSetName(strText);
    }
}
