/*
 * Thin static wrappers around UnitySerializer for moving objects to and from files or byte arrays.
 * The file methods log the path and open the stream in a using block, so the stream is closed even
 * when serialization throws.
 */
namespace LittleEmpire2.GameLogic.Storage {
  public class Serializer {
    public Serializer () {}

    public static T DeserializeFromFilePath<T> (string pathToFile) where T : class {
      T m_objectModel = null;
      // Logs
      Logger.Log ("Deserializing from file: " + pathToFile);
      // End of logs
      using (System.IO.Stream stream = System.IO.File.OpenRead (pathToFile)) {
        m_objectModel = Serialization.UnitySerializer.Deserialize<T> (stream);
      }

      return m_objectModel;
    }

    public static void SerializeToFilePath (object model, string pathToFile) {
      // Logs
      Logger.Log ("Serializing to file: " + pathToFile);
      // End of logs
      using (System.IO.Stream stream = new System.IO.FileStream (pathToFile, System.IO.FileMode.Create)) {
        Serialization.UnitySerializer.Serialize (model, stream);
      }
    }

    public static T Deserialize<T> (byte[] bytes) where T : class {
      return Serialization.UnitySerializer.Deserialize<T> (bytes) as T;
    }

    public static object Deserialize (byte[] bytes) {
      return Serialization.UnitySerializer.Deserialize (bytes);
    }

    public static byte[] Serialize (object model) {
      return Serialization.UnitySerializer.Serialize (model);
    }
  }
}
