using UnityEngine;

public class BuildingSellFrameWrapper : MonoBehaviour
{
 /// <summary>
 /// 描述文字
 /// </summary>
 public GameObject Desc;

 // Use this for initialization
 void Start()
 {

 }

 /// <summary>
 /// Puts the sell description text into the Desc label as given.
 /// </summary>
 public void SetBuildingSellDesc(string descStr)
 {
  UILabel label = Desc.GetComponent<UILabel>();
  label.text = descStr;
 }

 // Update is called once per frame
 void Update()
 {

 }
}
