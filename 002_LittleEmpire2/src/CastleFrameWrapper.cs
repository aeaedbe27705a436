/*
 * Builds four NGUI lists for a castle view (heroes, soldiers, sciences and items) by cloning a
 * template into each grid and keeping the clones in a dictionary per list. Each clone is
 * initialised by a SendMessage call carrying its key. CastleObjsClear destroys and empties all
 * four lists at once.
 */
using com.zenmera.highlordserver.proto.view;
using System.Collections.Generic;
using UnityEngine;

public class CastleFrameWrapper : MonoBehaviour
{
 public GameObject Desc;
 
 public GameObject GridHero;
 public GameObject GridSoldier;
 public GameObject GridScience;
 public GameObject GridItem;
 public GameObject CastleHero;
 public GameObject CastleSoldier;
 public GameObject CastleScience;
 public GameObject CastleItem;
 /// <summary>
 /// Heroes are keyed by PBViewHero object and the other lists by integer id; adding a key that is
 /// already present throws.
 /// </summary>
 public Dictionary<PBViewHero, GameObject> HeroObjs = new Dictionary<PBViewHero, GameObject>();
 public Dictionary<int, GameObject> SoldierObjs = new Dictionary<int, GameObject>();
 public Dictionary<int, GameObject> ScienceObjs = new Dictionary<int, GameObject>();
 public Dictionary<int, GameObject> ItemObjs = new Dictionary<int, GameObject>();
 // Use this for initialization
 void Start()
 {

 }

 // Update is called once per frame
 void Update()
 {

 }



 #region


 void CastleObjsClear()
 {
  // The Count check guards only the foreach; Clear runs whether or not the dictionary was empty.
  if (HeroObjs.Count != 0)
  foreach (GameObject obj in HeroObjs.Values)
  {
   GameObject.Destroy(obj);
  }
  HeroObjs.Clear();

  if (SoldierObjs.Count != 0)
   foreach (GameObject obj in SoldierObjs.Values)
  {
   GameObject.Destroy(obj);
  }
  SoldierObjs.Clear();

  if (ScienceObjs.Count != 0)
foreach (GameObject obj in ScienceObjs.Values)
  {
   GameObject.Destroy(obj);
  }
  ScienceObjs.Clear();

  if (ItemObjs.Count != 0)
foreach (GameObject obj in ItemObjs.Values)
  {
   GameObject.Destroy(obj);
  }
  ItemObjs.Clear();
 }

 void AddHeroObjs(PBViewHero pbViewHero)
 {
  GameObject heroObj = GameObject.Instantiate(CastleHero) as GameObject;
  heroObj.SetActive(true);
  heroObj.transform.parent = GridHero.transform;
  heroObj.transform.localPosition = Vector3.zero;
  heroObj.transform.localScale = Vector3.one;
  // DontRequireReceiver means a template without an InitCastleHero handler passes silently.
  heroObj.SendMessage("InitCastleHero", pbViewHero, SendMessageOptions.DontRequireReceiver);
  UIGrid uigrid = GridHero.GetComponent<UIGrid>();
  // Each add re-lays out its grid, and for heroes and soldiers it also resets the parent scroll
  // view to its start.
  uigrid.repositionNow = true;

  HeroObjs.Add(pbViewHero, heroObj);

  UIScrollView uiscrollview = GridHero.transform.parent.gameObject.GetComponent<UIScrollView>();
  // Requires the grid's parent object to carry a UIScrollView.
  uiscrollview.ResetPosition();
 }

 void AddSoldierObjs(int soldierKey)
 {
  GameObject heroObj = GameObject.Instantiate(CastleSoldier) as GameObject;
  heroObj.SetActive(true);
  heroObj.transform.parent = GridSoldier.transform;
  heroObj.transform.localPosition = Vector3.zero;
  heroObj.transform.localScale = Vector3.one;
  heroObj.SendMessage("InitCastleSoldier", soldierKey, SendMessageOptions.DontRequireReceiver);
  UIGrid uigrid = GridSoldier.GetComponent<UIGrid>();
  uigrid.repositionNow = true;

  SoldierObjs.Add(soldierKey, heroObj);

  UIScrollView uiscrollview = GridSoldier.transform.parent.gameObject.GetComponent<UIScrollView>();
  uiscrollview.ResetPosition();
 }

 void AddScienceObjs(int technologyId)
 {
  GameObject heroObj = GameObject.Instantiate(CastleScience) as GameObject;
  heroObj.SetActive(true);
  heroObj.transform.parent = GridScience.transform;
  heroObj.transform.localPosition = Vector3.zero;
  heroObj.transform.localScale = Vector3.one;
  heroObj.SendMessage("InitCastleScience", technologyId, SendMessageOptions.DontRequireReceiver);
  UIGrid uigrid = GridScience.GetComponent<UIGrid>();
  // Unlike heroes and soldiers, adding a science or an item does not reset a scroll view.
  uigrid.repositionNow = true;

  ScienceObjs.Add(technologyId, heroObj);
 }

 void AddItemObjs(int itemId)
 {
  GameObject heroObj = GameObject.Instantiate(CastleItem) as GameObject;
  heroObj.SetActive(true);
  heroObj.transform.parent = GridItem.transform;
  heroObj.transform.localPosition = Vector3.zero;
  heroObj.transform.localScale = Vector3.one;
  heroObj.SendMessage("InitCastleItem", itemId, SendMessageOptions.DontRequireReceiver);
  UIGrid uigrid = GridItem.GetComponent<UIGrid>();
  uigrid.repositionNow = true;

  ItemObjs.Add(itemId, heroObj);
 }


 #endregion
}
