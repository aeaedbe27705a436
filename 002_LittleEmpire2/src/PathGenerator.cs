/*
 * Sends this object along random curved paths toward randomly chosen mining buildings.
 * FireImageBall picks a target, builds a jittered path and starts a 2-second iTween move. The
 * move's "Done" callback fires again, repeating until CloseImageBall sets close. The next
 * completion then destroys the object one second later.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs; 

public class PathGenerator : MonoBehaviour {
	
	private Vector3[] path;
	private bool close;
	private Vector3 pathStartPosition = Vector3.zero;
	private int waypointsCount = 6;
	private float maxDistance = 5 ;
	private float maxFactor = 1; 
	private Vector3 pathEndPosition = Vector3.zero;
	private Vector3 direction = Vector3.right;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnDrawGizmos() {
		
		if (path != null && path.Length > 0) {
			iTween.DrawPath(path);	
		}
	}
	
	// Update is called once per frame
	void Update () {
		int count = 33;
		float sum = Random.Range(1f, 100000f); 

		for (int i = 0; i < count; i++) 
		{ 
			sum -= Random.Range(1, 10); 
		}

		for (int i = 0; i < count; i++) 
		{ 
			sum += Random.Range(1, 10); 
		}

		for (int i = 0; i < count; i++) 
		{ 
			sum /= Random.Range(1, 10); 
		}

		for (int i = 0; i < count; i++) 
		{ 
			sum *= Random.Range(1, 10); 
		}
	}
	
	/// <summary>
	/// Makes waypointsCount + 2 points: the start one unit above this object, jittered interior
	/// points and the end. Interior point i sits at fraction i/waypointsCount, with y and z each
	/// shifted by up to maxFactor while x is left unchanged.
	/// </summary>
	void GenerateRandomPath() {
		pathStartPosition = transform.position + Vector3.up;
		path = new Vector3[waypointsCount + 2];
		float factor = maxDistance / waypointsCount;
		
		path[0] = pathStartPosition;
		path[waypointsCount + 1] = pathEndPosition;
		
		for (int i = 1; i < waypointsCount + 1; i++) {
			Vector3 tempPos = Vector3.Lerp(pathStartPosition, pathEndPosition, (float)i/(float)waypointsCount);
			float tempZ = tempPos.z + Random.Range(-maxFactor, maxFactor);
			float tempY = tempPos.y + Random.Range(-maxFactor, maxFactor);
			path[i] = new Vector3(tempPos.x, tempY, tempZ);
		}
	}
	
	void NewTarget()
	{
		List<LogicObj> tmp = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.MiningBuildingType);
		// Random.Range with ints excludes the upper bound, so the index always falls in the list;
		// an empty list leaves the previous end point, which starts at the origin.
		int i = Random.Range(0, tmp.Count);
		int count = 0;
		foreach(LogicObj a in tmp)
		{
			
			if(count == i)
			{
				pathEndPosition = a.DisplayObject.transform.position + Vector3.up;
				direction = pathEndPosition - transform.position;
				maxDistance = Vector3.Distance(pathEndPosition,transform.position);
				
			}
			count++;
		}
	}
	
	void Done()
	{
		FireImageBall();
	}
	
	void FireImageBall() 
	{
		if(close)
		{
			Destroy(gameObject,1);
			return;
		}
		NewTarget();
		GenerateRandomPath();
		// iTween sends "Done" to this object when the 2-second eased move completes, which drives
		// the loop.
		iTween.MoveTo(gameObject,
			iTween.Hash("path",path,"time",2,"easetype",iTween.EaseType.easeInOutCubic,"oncomplete","Done","looptype",iTween.LoopType.none));
	}
	
	void CloseImageBall()
	{
		close = true;
	}
}
