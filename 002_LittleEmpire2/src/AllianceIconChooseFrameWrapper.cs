/*
 * Lets the player pick the alliance emblem parts. Four choice handlers each store the chosen index
 * in a static field and show it on one of four sprites. Because the indexes are static, the chosen
 * values stay readable outside this frame and are shared by every instance.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;

public class AllianceIconChooseFrameWrapper : MonoBehaviour
{
    public static int iIconIndex = 0;
    public GameObject Pic0;
    public GameObject Pic1;
    public GameObject Pic2;
    public GameObject Pic3;

    public static int ic1 = 0;
    public static int ic2 = 0;
    public static int ic3 = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void ChooseGroup0(int iIconIndexTemp)
    {
        // Slot 0 writes iIconIndex, while slots 1 to 3 write ic1 to ic3.
        AllianceIconChooseFrameWrapper.iIconIndex = iIconIndexTemp;
        ChangeIcon(Pic0,iIconIndex);
    }
    void ChooseGroup1(int iIconIndexTemp)
    {
        ic1 = iIconIndexTemp;
        ChangeIcon(Pic1, ic1);
    }
    void ChooseGroup2(int iIconIndexTemp)
    {
        ic2 = iIconIndexTemp;
        ChangeIcon(Pic2, ic2);
    }
    void ChooseGroup3(int iIconIndexTemp)
    {
        ic3 = iIconIndexTemp;
        ChangeIcon(Pic3, ic3);
    }

    void ChangeIcon(GameObject icom,int temp)
    {
        UISprite ug = icom.GetComponent<UISprite>();
        // Only indexes 0 to 4 have a sprite name. Any other value leaves the sprite as it was.
        if(temp==0)
        {
            ug.spriteName = "GEMICON1";
        }
        else if(temp==1)
        {
            ug.spriteName = "GEMICON2";
        }
        else if(temp==2)
        {
            ug.spriteName = "ICON1";
        }
        else if (temp == 3)
        {
            ug.spriteName = "ICON2";
        }
        else if (temp == 4)
        {
            ug.spriteName = "ICON3";
        }
    }

}
