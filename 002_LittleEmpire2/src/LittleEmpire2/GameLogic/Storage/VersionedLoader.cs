/*
 * Stores an object together with the version number read from its namespace and loads it back,
 * upgrading step by step to the version of the requested type. A file holds a serialized VerData
 * whose bytes are the separately serialized model. Loading reads that wrapper, deserializes the
 * model, then creates each next-version object by type name and lets it copy from the previous
 * one. Two UI components follow: one hands four atlases to UIUtils, and one scales a sprite to a
 * reference sprite's height.
 */
namespace LittleEmpire2.GameLogic.Storage {
  /// <summary>
  /// Wrapper written to disk: version tells the loader where to start upgrading, and bytes hold the
  /// model.
  /// </summary>
  public class VerData {
    private int _version;
    private byte[] _bytes;

    public int version {
      get { return _version; }
      set { _version = value; }
    }

    public byte[] bytes {
      get { return _bytes; }
      set { _bytes = value; }
    }
  }

  public class VersionedLoader {
    private const string VERSION_PREFIX = "v";

    /// <summary>
    /// A static constructor runs once before any static member is used, so the variable is set
    /// before the first load or store through this class.
    /// </summary>
    static VersionedLoader () {
      System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
    }

    public static T LoadVersionedObjectFromPath<T> (string pathToFile) where T : class, IUpgradable {
      VerData data = Serializer.DeserializeFromFilePath<VerData> (pathToFile);
      if (data == null) {
        Logger.Log ("Null versioned data detected.");
        return null;
      }
      Logger.Log (string.Format ("Deserialized version: {0}, data length: {1}", data.version,
        (data.bytes == null) ? "(null)" : data.bytes.Length.ToString ()));

      int targetVersion = GetTypeVersion (typeof (T));
      IUpgradable current = Serializer.Deserialize (data.bytes) as IUpgradable;
      // Example: a file written from a v0 MailCollection and loaded as v1 gives data.version 0 and
      // targetVersion 1, so one pass builds a v1 object and feeds it the v0 one. When the versions
      // are equal, no pass runs and the deserialized object is cast directly.
      for (int version = data.version; version < targetVersion && current != null; version++) {
        // Each intermediate version needs a type of the same name in a vN namespace with a public
        // parameterless constructor, because creation is by name.
        IUpgradable upgraded = CreateObjectWithVersion<T> (version + 1) as IUpgradable;
        upgraded.InitFromPreviousVersion (current);
        current = upgraded;
      }
      return (T) current;
    }

    public static void StoreVersionedObjectToPath (object model, string pathToFile) {
      VerData data = new VerData ();
      data.version = GetObjectVersion (model);
      data.bytes = Serializer.Serialize (model);
      Serializer.SerializeToFilePath (data, pathToFile);
    }

    public static int GetObjectVersion (object model) {
      return GetTypeVersion (model.GetType ());
    }

    /// <summary>
    /// Reads the second-to-last dot segment and drops its first character.
    /// "...Mail.v1.MailCollection" gives "v1" and then 1. A type with no namespace, or a segment
    /// like "Storage" whose remainder is not a number, gives 0.
    /// </summary>
    public static int GetTypeVersion (System.Type type) {
      int version = 0;
      string[] parts = type.ToString ().Split ('.');
      if (parts.Length > 1) {
        string versionPart = parts[parts.Length - 2];
        if (versionPart.Length > 1) {
          string versionText = versionPart.Substring (VERSION_PREFIX.Length);
          try {
            version = int.Parse (versionText);
          }
          catch (System.Exception) {
          }
        }
      }
      return version;
    }

    public static object CreateObjectWithVersion (object model, int version) {
      return CreateObjectWithVersion (model.GetType ().ToString (), version);
    }

    public static object CreateObjectWithVersion<T> (int version) {
      return CreateObjectWithVersion (typeof (T).ToString (), version);
    }

    /// <summary>
    /// Swaps the version segment, for example v0 to v2 for version 2, and instantiates the
    /// resulting name. A null assembly name makes Activator search the executing assembly, and any
    /// parse or creation failure yields null.
    /// </summary>
    public static object CreateObjectWithVersion (string typeName, int version) {
      object result = null;
      string[] parts = typeName.Split ('.');
      if (parts.Length > 1) {
        string versionPart = parts[parts.Length - 2];
        if (versionPart.Length > 1) {
          string versionText = versionPart.Substring (VERSION_PREFIX.Length);
          try {
            // The parsed value is discarded; this only checks that the segment is numeric before
            // it is replaced.
            int.Parse (versionText);
            parts[parts.Length - 2] = VERSION_PREFIX + version;
            string versionedTypeName = string.Join (".", parts);
            result = System.Activator.CreateInstance ((string) null, versionedTypeName).Unwrap ();
          }
          catch (System.Exception) {
          }
        }
      }
      return result;
    }
  }
}

public class AtlasFrame : UnityEngine.MonoBehaviour {
  public UIAtlas AtlasUICommon;
  public UIAtlas AtlasHead;
  public UIAtlas AtlasItem;
  public UIAtlas AtlasArtifact;

  /// <summary>
  /// Awake runs before any Start of objects loaded with the scene, so the atlases are handed over
  /// before other components start.
  /// </summary>
  private void Awake () {
    LittleEmpire2.GameLogic.UI.Utils.UIUtils.SetAtlas (AtlasUICommon, AtlasHead,AtlasItem, AtlasArtifact);
  }

  private void Update () {

  }
}

namespace LittleEmpire2.GameLogic.UI.Components {
  /// UI Elements
  [UnityEngine.RequireComponent (typeof (UISprite))]
  public class FixedRatioSprite : UnityEngine.MonoBehaviour {
    public UISprite RefHeightSprite;
    public UnityEngine.GameObject UpdateListener;

    void Start () {
      StartCoroutine (AdjustHeight ());
    }

    System.Collections.IEnumerator AdjustHeight () {
      // Wait until the current frame is end
      yield return new UnityEngine.WaitForSeconds (0.0f);

      UISprite sprite = GetComponent<UISprite> ();
      if (RefHeightSprite != null && RefHeightSprite.height > 0) {
        // The ratio replaces the x and y scale instead of multiplying it, and z is kept. For
        // example, a reference height of 120 and an own height of 80 give a scale of 1.5.
        float ratio = (float)RefHeightSprite.height / (float)sprite.height;
        Logger.Log ("Adjust by Ref Height Sprite with ratio: " + ratio);
        UnityEngine.Vector3 scale = transform.localScale;
        scale.x = ratio;
        scale.y = ratio;
        transform.localScale = scale;
        sprite.MarkAsChanged ();
        if (UpdateListener != null) {
          // DontRequireReceiver lets the message go out without error even when nothing on the
          // listener handles OnChildrenLayoutChange.
          UpdateListener.SendMessage ("OnChildrenLayoutChange", 
            UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
      }
      else {
        Logger.Log ("RefHeightSprite: " + RefHeightSprite + ", height: " + 
          (RefHeightSprite == null ? "NA" : RefHeightSprite.height.ToString ()));
      }
    }
  }
}
