/*
 * Backs the quick-login screen: it shows the account id, player name and server name in their
 * labels, and reads the name back from its label.
 */
using UnityEngine;

public class QuickLoginFrameWapper : MonoBehaviour 
{
    public GameObject Account;
    public GameObject AccountLabel;
    public GameObject NameLabel;
    public GameObject ServerLabel;
    public UILabel bundleVersion;

    // Use this for initialization
    void Start ()
    {
        // The version text is a hard-coded literal, set once on start.
        bundleVersion.text = "1.0.1";
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}


    private void SetUserAccount(string accountID)
    {
        // A null or empty id hides both the account row and its label instead of showing a blank.
        if (string.IsNullOrEmpty(accountID))
        {
            Account.SetActive(false);
            AccountLabel.SetActive(false);
        }
        else
        {
            Account.SetActive(true);
            AccountLabel.SetActive(true);

            UILabel label = AccountLabel.GetComponent<UILabel>();
            label.text = accountID;
        }
    }

    private void SetUserName(string playerName)
    {
        UILabel label = NameLabel.GetComponent<UILabel>();
        label.text = playerName;
    }

    private void SetServerName(string serverName)
    {
        UILabel label = ServerLabel.GetComponent<UILabel>();
        label.text = serverName;
    }

    public string GetUserName()
    {
		return NameLabel.GetComponent<UILabel>().text;
    }
}
