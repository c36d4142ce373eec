using UnityEngine;

public class GravityAttractor : MonoBehaviour
{
	public float strength = 10f;

	/// <summary>
	/// Pulls the body toward this attractor's position and returns that pull.
	/// </summary>
	public Vector3 Attract (Rigidbody body)
	{
		Vector3 pull = (transform.position - body.transform.position).normalized * strength;
		body.AddForce (pull);
		return pull;
	}
}
