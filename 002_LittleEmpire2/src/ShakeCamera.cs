/*
 * On start, shakes the game camera twice with iTween when its current AI is a BattleObserveCamAI:
 * a light 1-second shake, then a stronger 0.5-second shake that begins 0.8 s in, so the two
 * overlap for 0.2 s.
 */
using System.Collections;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Camera;

public class ShakeCamera : MonoBehaviour {

	public ShakeCamera() : base() {
	}

	
	// Use this for initialization
	void Start () {
		GameCamera camera = App.Instance.LogicSceneMgr.GameCamera;
		if (camera != null) {
			BattleObserveCamAI ai = camera.CurCameraAI as BattleObserveCamAI;
			// Under any other camera AI, nothing shakes.
			if (ai != null) {
             	Hashtable hashlist = new Hashtable();
				hashlist["time"] = 1.0f;
				hashlist["amount"] = new Vector3(0.1f, 0.1f, 0.1f);
				iTween.ShakePosition(camera.UnityCamera.gameObject, hashlist);

				Hashtable hashlist1 = new Hashtable();
				hashlist1["time"] = 0.5f;
				hashlist1["amount"] = new Vector3(0.3f, 0.3f, 0.3f);
				hashlist1["delay"] = 0.8f;
				iTween.ShakePosition(camera.UnityCamera.gameObject, hashlist1);
			}
		}
	}
}
