/*
 * When OnFinished runs, it deactivates the GUI frame with id FrmId through the frame manager. The
 * other fields hold a root object, timing values, a panel and a unit-scale target.
 */
using UnityEngine;
using LittleEmpire2;

public class MessageBoxCloseAnim : MonoBehaviour
{
	public GameObject Root;

	public int FrmId;

	private float lastTime;

	private float totalTime = 0.2f;

	private float totalTimePass = 0.1f;

	private UIPanel myPanel;

	private Vector3 target = new Vector3(1f, 1f, 1f);

	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnFinished()
	{
		App.Instance.GUIFrameMgr.DeActive(FrmId, false);
	}

	private void Update()
	{
	}
}
