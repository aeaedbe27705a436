/*
 * Holds a frame object, two timing values, a panel reference and a unit-scale target vector for a
 * message box.
 */
using UnityEngine;

public class MessageBoxAnim : MonoBehaviour
{
	public GameObject Frm;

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

	private void Update()
	{
	}
}
