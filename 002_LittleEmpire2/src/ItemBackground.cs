/// <summary>
/// Sets the UISprite on this GameObject to a background sprite chosen by item type. Mojo and
/// BindMojo map to quality 4, Gold to 2, and PlayerXP and ArenaScore to 3. Every other type uses
/// its own GetQuality value, or 1 when that is null. The sprite is fetched on the first call, so
/// iconBackgroundSpriteName reads empty until SetItemType has run.
/// </summary>
public class ItemBackground : UnityEngine.MonoBehaviour {
  private UISprite _sprite;

  public void SetItemType (GlobalType itemType) {
    if(_sprite == null) {
      _sprite = GetComponent<UISprite>();
    }

    if (itemType == GlobalType.Mojo || itemType == GlobalType.BindMojo) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality (4);
    } else if (itemType == GlobalType.Gold) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality (2);
    } else if (itemType == GlobalType.PlayerXP) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality (3);
    } else if (itemType == GlobalType.ArenaScore) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality (3);      
    } else {
      var qaulity = itemType.GetQuality();
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetBackgroundNameByQuality ( qaulity.HasValue ? qaulity.Value : 1);
    }

    _sprite.MarkAsChanged ();
  }

  public string iconBackgroundSpriteName {
    get { return _sprite ==null?string.Empty: _sprite.spriteName; }
  }
}
