/*
 * Only holds chapter button anchor transforms set in the editor; its methods are empty.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class ChapterButtons : MonoBehaviour
	{
		public Transform[] ButtonAnchors = null;
	
		void Start()
		{
		}

		void Update()
		{
		}
	}
}
