/*
 * Shows one alliance's details: four emblem sprites and labels filled from a PBViewAllianceSimple.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using com.zenmera.highlordserver.proto.view;

public class AllianceInformationFrameWrapper : MonoBehaviour
{
    public GameObject Pic0;
    public GameObject Pic1;
    public GameObject Pic2;
    public GameObject Pic3;
    public GameObject LeaderName;
    public GameObject Level;
    public GameObject PeopleNum;
    public GameObject Rank;
    public GameObject Desc;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    string IndexToIcon(int index)
    {
        // The number's decimal text is used as the sprite name, e.g. 3 gives "3".
        return index.ToString();
    }

    public void InitAllianceInfo(PBViewAllianceSimple alliance)
    {
        List<int> icons = alliance.icons;
        // Reads indexes 0 to 3, so the icons list needs at least four entries.
        InitIcon(IndexToIcon(icons[0]), IndexToIcon(icons[1]), IndexToIcon(icons[2]), IndexToIcon(icons[3]));

        // The alliance name goes into the LeaderName label, and count is passed for both the
        // current and maximum people values.
        InitContent(alliance.allianceName,alliance.level,alliance.count,alliance.count,alliance.rank,alliance.sign);
    }

    public void InitIcon(string _icon0,string _icon1,string _icon2,string _icon3)
    {
        Pic0.GetComponent<UISprite>().spriteName = _icon0;
        Pic1.GetComponent<UISprite>().spriteName = _icon1;
        Pic2.GetComponent<UISprite>().spriteName = _icon2;
        Pic3.GetComponent<UISprite>().spriteName = _icon3;
    }

    public void InitContent(string _leaderName, int _level, int _curPeople, int _maxPeople, int _rank, string _des)
    {
        LeaderName.GetComponent<UILabel>().text = _leaderName;
        Level.GetComponent<UILabel>().text = _level.ToString();
        // Shown as "current/max", e.g. 12 and 30 give "12/30".
        PeopleNum.GetComponent<UILabel>().text = _curPeople.ToString() + "/" + _maxPeople.ToString();
        Rank.GetComponent<UILabel>().text = _rank.ToString();
        Desc.GetComponent<UILabel>().text = _des;
    }
}
