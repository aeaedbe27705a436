/*
 * Holds the name and value labels of one attribute row.
 */
using UnityEngine;

// 建筑的属性列表
public class DecoAttrItem : MonoBehaviour {

    public UILabel AttrNameLabel;
    public UILabel AttrValueLabel;
}
