/*
 * Turns one alliance event record into a sentence and a timestamp on two labels. InitEvent indexes
 * the record's key/value pairs by key and picks a message template from the event code in the
 * upper bits of transferType. It fills that template from fixed keys, then hands the text and the
 * converted send time to SetContent and SetTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;

public class AllinceEventItem : MonoBehaviour 
{
	
	public GameObject Content;
	public GameObject DateTime;
	
	// Use this for initialization
	void Start() 
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{	
	}

    /// <summary>
    /// Shared selector so ToDictionary indexes pairs by their integer key; a record with a repeated
    /// key makes ToDictionary throw ArgumentException.
    /// </summary>
    private static Func<PBViewMailTransferContent.Pair, int> keySelector =
        new Func<PBViewMailTransferContent.Pair, int>((pair) =>
            {
                return pair.key;
            });
    public void InitEvent(PBViewMailTransferContent item)
    {
        // Shifting right by 4 drops the low four bits, so every transferType from 6416 to 6431
        // yields 401.
        int type = item.transferType >> 4;
        Dictionary<int, PBViewMailTransferContent.Pair> newMail = item.data.ToDictionary(keySelector);
        // When no branch matches the code, this empty string is shown, which clears the label.
        string eventMsg = String.Empty;
        if (type == 401)
        {
            // Each template reads fixed keys, e.g. key 2 for a name here; a key missing from the
            // record throws KeyNotFoundException.
            eventMsg = string.Format("new member {0} has joined our alliance.", newMail[2].valueString);
        }
        else if (type == 402)
        {
            eventMsg = string.Format("{0} quit our alliance", newMail[2].valueString);
        }
        else if (type == 403)
        {
            eventMsg = string.Format("{0} was kicked out by our chief", newMail[2].valueString);
        }
        else if (type == 404)
        {
            eventMsg = string.Format("{0} is promoted", newMail[2].valueString);
        }
        else if (type == 406)
        {
            eventMsg = string.Format("{0} let {1} become our cheif", newMail[2].valueString, newMail[3].valueString);
        }
        else if (type == 405)
        {
            eventMsg = string.Format("{0} demotion", newMail[2].valueString);
        }
        else if (type == 407)
        {
            eventMsg = string.Format("{0} contribute {1} {2}, contribution + {3}", newMail[2].valueString, newMail[4].valueInt.ToString(), newMail[5].valueInt.ToString(), newMail[6].valueInt.ToString());
        }
        else if (type == 408)
        {
            eventMsg = string.Format("alliance tech {0} level up to {1}", newMail[7].valueInt.ToString(), newMail[8].valueInt.ToString());
        }
        else if (type == 409)
        {
            eventMsg = string.Format("{0} deny", newMail[2].valueString);
        }
        SetContent(eventMsg);
        // Integer division by 1000 drops the last three digits before conversion, e.g. 1500
        // becomes 1.
        DateTime dt = SysUtil.ServerLongToDateTime(item.sendtime / 1000);
        SetTime(dt.ToString());
    }
	
	public void SetContent(string content)
	{
		Content.GetComponent<UILabel>().text = content;
	}

	public void SetTime(string time)
	{
		DateTime.GetComponent<UILabel>().text = time.ToString();
	}
}
