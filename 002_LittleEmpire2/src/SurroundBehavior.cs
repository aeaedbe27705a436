/*
 * Orbits this object around its parent about the world up axis while pulling it in from
 * FarDistance to NearDistance, with orbit and approach speeds ramping from Min to Max as time
 * since Start grows.
 */
using UnityEngine;

public class SurroundBehavior : MonoBehaviour {
    private float m_fStartTime;

    private float m_fCurRotationSpeed;
    private float m_fCurForwardSpeed;

    public float FarDistance = 2f;
    public float NearDistance = 1f;

    public float MinRotateSpeed = 0.5f;
    public float MaxRotateSpeed = 1f;
    public float RotateAcceleration = 0.1f;

    public float MinForwardSpeed = 0.5f;
    public float MaxForwardSpeed = 1f;
    public float ForwardAcceleration = 0.1f;

    void Start()
    {
        m_fStartTime = Time.time;

        m_fCurRotationSpeed = MinRotateSpeed;
        m_fCurForwardSpeed = MinForwardSpeed;
    }

	// Update is called once per frame
	void Update () {
        float deltaTime = Time.time - m_fStartTime;
        transform.RotateAround(transform.parent.position, Vector3.up, m_fCurRotationSpeed * Time.deltaTime);
        // Keeps the direction from the parent and sets only the distance, which Lerp clamps at
        // NearDistance; with forward speed at least 0.5, that happens within 2 seconds.
        transform.position = transform.parent.position + (transform.position - transform.parent.position).normalized * Mathf.Lerp(FarDistance, NearDistance,deltaTime * m_fCurForwardSpeed);

        m_fCurRotationSpeed = Mathf.Lerp(MinRotateSpeed, MaxRotateSpeed, deltaTime * RotateAcceleration);
        m_fCurForwardSpeed = Mathf.Lerp(MinForwardSpeed, MaxForwardSpeed, deltaTime * ForwardAcceleration);
	}
}
