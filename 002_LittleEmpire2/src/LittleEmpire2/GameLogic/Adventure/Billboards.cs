/*
 * Every frame, turns each listed transform so that it faces away from the camera within the y-z
 * plane. Copying the camera's x into v makes the look vector's x zero, so sideways offsets never
 * turn the transforms.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class Billboards : MonoBehaviour
	{
		public Transform[] Transforms;
		
		private UnityEngine.Camera mainCam = null;
		
		void Start()
		{
			mainCam = UnityEngine.Camera.main;
		}
		
		void Update()
		{
			foreach (Transform tr in Transforms)
			{
				Vector3 v = tr.position;
                v.x = mainCam.transform.position.x;
		        Vector3 cross = v - mainCam.transform.position;
		        tr.LookAt(tr.position + cross, mainCam.transform.up);
			}
		}
	}
}
