/*
 * Draws an icon with a quality-based frame and background, a level label and a centered row of
 * stars. SetQuality maps the quality through two lookup tables, copies the frame name onto every
 * button state, and resets the stars to quality+1, capped at 5. SetStarCount rebuilds the star
 * children and shifts the grid from the x captured in Awake.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;

public class RichIconView : MonoBehaviour
{
    /// <summary>
    /// The level label.
    /// </summary>
    public UILabel LevelLabel;

    public UISprite IconFrameSprite;
    public UISprite IconBgSprite;
    public UISprite IconSprite;

    public UIButton IconButton;//为了改变点击框


    public GameObject ArtifactFrameObj;

    public UIGrid StarGrid;
    public UISprite StarSprite;

    public float StarGridBaseX;

    /// <summary>
    /// The index is the quality; entry 0 is null, and qualities above 4 clamp to the last entry,
    /// e.g. 7 uses index 4.
    /// </summary>
    private static string[] _iconFrameOfQuality = new string[] { null, "panel_white", "panel_green", "panel_blue", "panel_purple" };
    private static string[] _iconBgOfQuality = new string[] { null, "icon_baidi", "icon_lvdi", "icon_landi", "icon_zidi" };


    public static string GetIconFrameNameOfQulity(int quality)
    {
        return _iconFrameOfQuality[Mathf.Min(quality, _iconFrameOfQuality.Length - 1)];
    }
    public static string GetIconBgNameOfQuality(int quality)
    {
        return _iconBgOfQuality[Mathf.Min(quality, _iconBgOfQuality.Length - 1)];
    }

    private void Awake()
    {
        this.StarGridBaseX = (StarGrid == null) ? 0f : StarGrid.transform.localPosition.x;
    }

    public void SetLevel(int level)
    {
        // level is zero-based, so 0 shows the localized prefix followed by 1.
        LevelLabel.text = App.Instance.TextMgr.GetMutiText("extra_level") + (level + 1);
    }
    public void SetQuality(int quality)
    {
        if (IconFrameSprite)
        {
            IconFrameSprite.spriteName = GetIconFrameNameOfQulity(quality);
        }

        if (IconButton != null)//设置点击框，但是star对齐依赖设置数据，所以需要在设置完成后再设置
        {
            IconButton.hoverSprite
                = IconButton.pressedSprite
                = IconButton.disabledSprite
                = IconButton.normalSprite
                = IconFrameSprite.spriteName;
        }

        if (IconBgSprite)
        {
            IconBgSprite.spriteName = GetIconBgNameOfQuality(quality);
        }

        // Quality 2 gives 3 stars; quality 4 and higher give 5.
        SetStarCount(Mathf.Min(quality + 1, 5), false);//默认显示为最低星级

    }
    public void SetStarCount(int starCount, bool bypassPosition = false)
    {

        if (StarGrid != null && StarSprite != null)
        {
            StarGrid.gameObject.RemoveAllChildren();

            for (int i = 0; i < starCount; i++)
            {
                var star = (GameObject)Instantiate(this.StarSprite.gameObject);
                star.SetActive(true);
                star.transform.parent = StarGrid.transform;
                star.transform.ResetLocalTRS();
            }

            Vector3 localPos = this.StarGrid.transform.localPosition;
            // Centers a partial row: with cellWidth 20 and maxPerLine 5, three stars shift right
            // by 20 from the base x, while bypassPosition keeps the current x.
            if (!bypassPosition) { localPos.x = StarGridBaseX + StarGrid.cellWidth * (StarGrid.maxPerLine - starCount) * 0.5f; }
            StarGrid.transform.localPosition = localPos;
            StarGrid.repositionNow = true;
        }
        else
            Logger.Log("[RichIconView] Warning: StarGrid or StarSprite is not binding.");

    }
}
