/*
 * Moves a rigidbody over a body whose gravity pulls toward gravityCenter. Start places it
 * planetDistance away in a random direction and pushes it sideways. Collision callbacks open a
 * jump window by setting jumpTimer when ground is touched. Update counts that window down, records
 * jump presses and builds a whistle level while "r" is held. FixedUpdate applies gravity, jumps,
 * turns the body upright and caps its speed along the surface. A full whistle spawns an explosion
 * at the camera and reloads the level after half a second.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	public Transform gravityCenter;
	public float gravity;
	public float lookSensitivity;
	public float speed;
	public float maxSpeed;
	public AudioClip jumpClip;
	public AudioClip[] landClips;
	public AudioSource feetSource;
	public AudioSource whistleSource;
	public GameObject explosion;
	public Animator animator;

	private bool exploded;
	public float planetDistance;
	public float approachSpeed;

	private Vector3 velocity;
	private bool onGround;
	private float lookAngle;
	private float jumpTimer;
	private bool jumpPressed;
	private float whistle;

	void Start ()
	{
		transform.position += Random.onUnitSphere * planetDistance;
		
		// The position is moved first, so the gravity direction and the push flattened against it
		// both refer to the new spot.
		GetComponent <Rigidbody> ().AddForce (Vector3.ProjectOnPlane (Random.onUnitSphere, GetGravityVector ()) * approachSpeed,
			ForceMode.Impulse);
	}

	private Vector3 GetGravityVector ()
	{
		return (gravityCenter.position - transform.position).normalized;
	}

	public void CheckCollisionForJumping (Collision collision)
	{
		//check if ground
		foreach (ContactPoint contactPoint in collision.contacts) {
			// A contact normal with any component pointing away from gravityCenter counts as
			// ground and opens a one-second jump window.
			if (Vector3.Dot (contactPoint.normal, GetGravityVector ()) < 0) {
				jumpTimer = 1;
			}
		}
	}

	public void OnCollisionEnter (Collision collision)
	{
		CheckCollisionForJumping (collision);
		//audio
		float volume = collision.relativeVelocity.magnitude / 70;
		// Impacts slower than a relative speed of 10.5 (0.15 × 70) play no landing sound.
		if (volume > 0.15f) {
			feetSource.pitch = Random.Range (0.4f, 0.7f);
			feetSource.PlayOneShot (landClips [Random.Range (0, landClips.Length)]);
		}
	}

	public void OnCollisionStay (Collision collision)
	{
		CheckCollisionForJumping (collision);
	}

	public void Update ()
	{
		jumpTimer -= Time.deltaTime;
		// A press is kept for the next physics step, which this frame may not have.
		if (Input.GetKeyDown ("space")) {
			jumpPressed = true;
		}
		// The sound scales with speed while jumpTimer is positive and is silent once the window
		// has run out.
		GetComponent <AudioSource> ().volume = jumpTimer * GetComponent <Rigidbody> ().velocity.magnitude;
		//whistle
		if (Input.GetKeyDown ("r")) {
			whistleSource.Stop ();
			whistleSource.Play ();
		}
		if (Input.GetKey ("r")) {
			// Holding r fills the whistle in three seconds; releasing it drains a full whistle in
			// one second.
			whistle += Time.deltaTime / 3;
		} else {
			whistle -= Time.deltaTime;
		}
		
		animator.SetBool ("Exploding", Input.GetKey ("r"));

		whistle = Mathf.Clamp (whistle, 0, 1);
		whistleSource.volume = whistle;
		if (whistle == 0) {
			whistleSource.Stop ();
		}
		//it is ready
		if (whistle == 1 && !exploded) {
			Transform mainCameraTransform = Camera.main.transform;
			GameObject burst = Instantiate (explosion, mainCameraTransform.position + mainCameraTransform.forward,
				mainCameraTransform.rotation);
			burst.transform.SetParent (mainCameraTransform);
			whistleSource.Stop ();
			// This flag stops a second burst from spawning in the frames before the reload.
			exploded = true;
			StartCoroutine (WaitThenReset ());
		}
	}

	IEnumerator WaitThenReset ()
	{
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel (Application.loadedLevel);
	}

	public void FixedUpdate ()
	{
		Rigidbody rb = GetComponent <Rigidbody> ();
		
		//gravity
		Vector3 gravVector = GetGravityVector ();
		gravVector = gravVector.normalized * gravity;
		rb.AddForce (gravVector, ForceMode.Force);
		//jump
		if (jumpTimer > 0 && jumpPressed) {
			feetSource.pitch = Random.Range (0.9f, 1.1f);
			feetSource.volume = 1;
			feetSource.PlayOneShot (jumpClip);
			rb.AddForce (-gravVector / 2, ForceMode.Impulse);
			jumpTimer = 0;
		}
		// The press is cleared every physics step, so a press made outside the jump window is
		// dropped.
		jumpPressed = false;
		
		//rotation
		Quaternion changeRot = Quaternion.FromToRotation (transform.up, -gravVector);
		// changeRot first tilts the body so its up points away from the center; the mouse yaw is
		// then applied around the current up.
		rb.MoveRotation (Quaternion.AngleAxis (Input.GetAxis ("Mouse X") * lookSensitivity, transform.up) * changeRot *
		transform.rotation);
		
		
		float x = Input.GetAxis ("Horizontal") * speed;
		float z = Input.GetAxis ("Vertical") * speed;
		
		Vector3 moveDirection = transform.forward * z + transform.right * x;
		
		// Only the part of velocity along the surface is steered; the part along gravity is added
		// back unchanged afterwards.
		Vector3 surfaceVelocity = Vector3.ProjectOnPlane (rb.velocity, -GetGravityVector ());
		
		Vector3 totalMove = moveDirection + surfaceVelocity;
		// Surface speed is capped at maxSpeed unless the body already moves faster. For example,
		// with maxSpeed 10, a surface speed of 12 and input raising the total to 15, the result is
		// 12.
		float magAtStart = Mathf.Min (totalMove.magnitude, Mathf.Max (maxSpeed, surfaceVelocity.magnitude));
		//move
		rb.velocity = totalMove.normalized * magAtStart + GetGravityVector () * Vector3.Dot (rb.velocity, GetGravityVector ());
	}
}
