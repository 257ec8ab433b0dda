/*
 * Spins a rigidbody wheel around its local x axis with the up and down arrows and passes its spin
 * to a motion shader. Angular velocity on x is negated, divided by 100 and clamped to ±0.25, e.g.
 * -20 rad/s gives 0.2.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	private static class Uniforms
		{
			/// <summary>
			/// Caches the shader property ID once, so the per-frame SetFloat avoids a string
			/// lookup.
			/// </summary>
			internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
		}

	public float acceleration;

	public Renderer motionVectorRenderer;

	private Rigidbody m_Rigidbody;

	private void Start()
	{
        m_Rigidbody = GetComponent<Rigidbody>();
		// Raises the physics spin limit so the wheel can reach the full clamp range.
		m_Rigidbody.maxAngularVelocity = 100f;
	}


	private void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
			m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
		else if (Input.GetKey(KeyCode.DownArrow))
			m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
		// Pass the delta angle to the visual shader
		float delta = -m_Rigidbody.angularVelocity.x / 100;
			
		if (motionVectorRenderer)
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(delta, -0.25f, 0.25f));
	}
}
