/*
 * Fills one leaderboard row from a TopListItemInfo, setting level, name and score labels plus a
 * rank badge and row tint chosen by the 0-based rank. Info is kept for TopItemClk, which sends it
 * in a ViewHerosMsg.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

public class TopItem : MonoBehaviour
{
    public TopListItemInfo Info;

    public UISprite NoFirst;

    public UISprite NoSec;

    public UILabel LevelLabel;

    public UILabel nameLabel;

    public UILabel ScoreLabel;

    public UISprite Back;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void InitTopItemInfo(TopListItemInfo info)
    {
        Info = info;

        // Shows level + 1, so a stored 4 displays "Lv 5".
        LevelLabel.text = "Lv " + (info.rankItem.level + 1).ToString();
        nameLabel.text = info.rankItem.name;
        ScoreLabel.text = info.rankItem.score.ToString();


        if (info.rankItem.rank == 0)
        {
            NoFirst.spriteName = string.Empty;

            NoSec.spriteName = "icon_top_1";
            NoSec.width = 60;
            NoSec.height = 80;

            Back.color = new Color(255/255f, 240/255f, 165/255f);
        }
        else if (info.rankItem.rank == 1)
        {
            NoFirst.spriteName = string.Empty;

            NoSec.spriteName = "icon_top_2";
            NoSec.width = 60;
            NoSec.height = 80;

            Back.color = new Color(230 / 255f, 1, 1);
        }
        else if (info.rankItem.rank == 2)
        {
            NoFirst.spriteName = string.Empty;

            NoSec.spriteName = "icon_top_3";
            NoSec.width = 60;
            NoSec.height = 80;

            Back.color = new Color(238 / 255f, 184 / 255f, 126 / 255f);
        }
        else
        {
            NoFirst.spriteName = GetNoFirstIcon(info.rankItem.rank + 1);

            NoSec.spriteName = GetNoSecIcon(info.rankItem.rank + 1);
            NoSec.width = 40;
            NoSec.height = 54;

            Back.color = new Color(210 / 255f, 196 / 255f, 181 / 255f);
        }

    }

    private string GetNoFirstIcon(int no)
    {
        if (no < 10)
            return string.Empty;

        // From 100 upward the tens name has more than one digit, so 123 gives icon_12.
        return "icon_" + (no / 10).ToString();
    }

    private string GetNoSecIcon(int no)
    {
        int i = no % 10;

        return "icon_" + i.ToString();
    }
}
