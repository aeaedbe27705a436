/*
 * Moves this object along movePath at moveSpeed per second after a delayStart countdown, aiming it
 * at lookPath num times further along. When the object named "CGCamera" reaches the end, it tells
 * the current game state that the cutscene is over.
 */
using UnityEngine;
using LittleEmpire2;

public class PathController : MonoBehaviour
{
	public Transform[] movePath;
	public Transform[] lookPath;
	public GameObject lookTarget;
	public float moveSpeed;
	public float percentage;
	public bool start;
	
	public float num = 2f;
	/// <summary>
	/// The default of -1 starts movement on the first frame.
	/// </summary>
	public float delayStart = -1f;
	void Start ()
	{
		
	}
	
	void Update ()
	{
 		if(!start){
			delayStart -= Time.deltaTime;
			if(delayStart < 0){
				start = true;
			}
		}	
		
		if(!start || movePath.Length == 0 || lookPath.Length ==0)
			return;
		if (percentage != 1) {
			iTween.PutOnPath (gameObject, movePath, percentage);
			if (lookTarget != null) {
				// With num 2, progress 0.3 looks at 0.6 along lookPath; from 0.5 on, the look
				// point stays at the end of the path.
				lookTarget.transform.position = iTween.PointOnPath (lookPath, Mathf.Min (1f, percentage * num));				
			}
			transform.LookAt (iTween.PointOnPath (lookPath, Mathf.Min (1f, percentage * num)));
			
			percentage = percentage + moveSpeed * Time.deltaTime ;
			if (percentage > 1) {
				
				percentage = 1;
	
				// The current state must be a BuildingState at this moment; otherwise the as-cast
				// gives null and the call throws.
				if(gameObject.name == "CGCamera")
					(App.Instance.GameStateMgr.CurrentState as LittleEmpire2.GameLogic.GameState.BuildingState).OnCgOver();
			}
		}
	}
	
	void OnDrawGizmos ()
	{
		iTween.DrawPath (movePath, Color.magenta);
		iTween.DrawPath (lookPath, Color.cyan);
		
		Gizmos.color = Color.black;
		if (lookTarget != null) {
			Gizmos.DrawLine (transform.position, lookTarget.transform.position);	
		}
	}
}
