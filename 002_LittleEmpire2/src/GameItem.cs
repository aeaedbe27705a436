/*
 * Base list entry that other item rows derive from. RefreshItem stores the UIGameItem in gameItem
 * and fills whichever of the icon, quality frame, quality background, count and name widgets are
 * assigned, coloring the name by quality. Subclasses call it first and then read gameItem in their
 * own code. GetWearerString and the static scale are shared helpers for the equipment rows.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class GameItem : MonoBehaviour
{
    public UIGameItem gameItem;

    public UISprite Icon;
    public UISprite IconBackGoundTex;//icon背景
    public UISprite IconBackGound;//icon边框
    public UILabel ItemNumber;
    public UILabel Name;

    /// <summary>
    /// Shared star spacing factor used by the equipment rows.
    /// </summary>
    public static float scale = 0.8f;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public UIGameItem etm 
    {
        get{return gameItem;}
    }


    /// <summary>
    /// heroId 0 means no wearer and gives an empty string; otherwise the text is a localized label,
    /// ": ", and the hero's localized name.
    /// </summary>
    public static string GetWearerString(long heroId)
    {
        string wearerString;

        if (0 == heroId)
        {
            wearerString = string.Empty;
        }
        else
        {
            wearerString = App.Instance.TextMgr.GetMutiText("text_349") + ": "
                + App.Instance.TextMgr.GetMutiText( App.Instance.configMgr.GetHeroConf(heroId).nameId );
        }
        
        return wearerString;
    }

    public virtual void RefreshItem(UIGameItem itemInfo)
    {
        // Stored before the null check, so a null itemInfo also clears gameItem and leaves every
        // widget unchanged.
        gameItem = itemInfo;
        if (null == gameItem)
            return;

        //图标
        if (null != Icon)
        {
            Icon.spriteName = gameItem.Icon;
        }

        //Item边框
        if (null != IconBackGound)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(gameItem.Quality);
        }

        //Item背景框
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(gameItem.Quality);
        }

        if (null != ItemNumber)
        {
            ItemNumber.text = gameItem.Count.ToString();
        }

        if (null != Name)
        {
            Color nameColor = Color.white;

            // Quality 1 is white and 4 and 5 share one color; any value outside 1 to 5 keeps the
            // default white.
            switch (gameItem.Quality)
            {
                case 1:
                    nameColor = new Color(255f / 255f, 255f / 255f, 255f / 255f);
                    break;
                case 2:
                    nameColor = new Color(111f / 255f, 225f / 255f, 93f / 255f);
                    break;
                case 3:
                    nameColor = new Color(40f / 255f, 169f / 255f, 225f / 255f);
                    break;
                case 4:
                case 5:
                    nameColor = new Color(188f / 255f, 43f / 255f, 255f / 255f);
                    break;
            }

            // Reads itemInfo rather than gameItem, which are the same object here.
            Name.text = itemInfo.Name;
            Name.color = nameColor;
        }
    }

}
