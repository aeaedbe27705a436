/// <summary>
/// Picks an item's frame by turning its type into a quality and passing that to
/// UIUtils.GetSpriteNameByQuality: 4 for Mojo and BindMojo, 2 for Gold, 3 for PlayerXP and
/// ArenaScore, and otherwise the type's GetQuality result, defaulting to 1. MarkAsChanged then
/// flags the sprite for redraw. The UISprite is looked up on first use, so iconSpriteName is empty
/// before any SetItemType call.
/// </summary>
public class ItemFrame : UnityEngine.MonoBehaviour {
  private UISprite _sprite;

  public void SetItemType (GlobalType itemType) {
    if(_sprite == null) {
      _sprite = GetComponent<UISprite>();
    }

    if (itemType == GlobalType.Mojo || itemType == GlobalType.BindMojo) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality (4);
    } else if (itemType == GlobalType.Gold) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality (2);
    } else if (itemType == GlobalType.PlayerXP) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality (3);
    } else if (itemType == GlobalType.ArenaScore) {
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality (3);      
    } else {
      var qaulity = itemType.GetQuality();
      _sprite.spriteName = LittleEmpire2.GameLogic.UI.Utils.UIUtils.GetSpriteNameByQuality ( qaulity.HasValue ? qaulity.Value : 1);
    }

    _sprite.MarkAsChanged ();
  }

  public string iconSpriteName {
    get { return _sprite ==null?string.Empty: _sprite.spriteName; }
  }
}
