/*
 * Drives a Player ball 10 units above its gravity centre, sending the physics, frame and collision
 * messages by hand. The tests check that only a hard landing plays a land clip, that Space jumps
 * outward only soon after ground contact, that input speed along the surface is capped at maxSpeed
 * while faster motion is kept, and that holding R sets off the explosion and then reloads the
 * level.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	GameObject ball;
	Player player;
	Rigidbody body;

	public PlayerTests ()
	{
		ball = Make ("Ball");
		ball.transform.position = new Vector3 (0, 10, 0);
		body = ball.AddComponent<Rigidbody> ();
		ball.AddComponent<AudioSource> ();
		player = ball.AddComponent<Player> ();
		player.gravityCenter = Make ("Planet").transform;
		player.gravity = 10;
		player.speed = 1;
		player.maxSpeed = 5;
		player.landClips = new [] { new AudioClip () };
		player.feetSource = ball.AddComponent<AudioSource> ();
		player.whistleSource = ball.AddComponent<AudioSource> ();
		player.animator = ball.AddComponent<Animator> ();
		player.explosion = Make ("Explosion");
		player.explosion.SetActive (false);
		ball.SendMessage ("Start");
	}

	[Fact]
	public void OnlyAHardLandingPlaysALandClip ()
	{
		// A landing at relative speed 10 stays silent and one at 11 plays, so the limit lies
		// between them.
		ball.SendMessage ("OnCollisionEnter", new Collision { relativeVelocity = new Vector3 (0, 10, 0) });
		Assert.False (player.feetSource.isPlaying);
		ball.SendMessage ("OnCollisionEnter", new Collision { relativeVelocity = new Vector3 (0, 11, 0) });
		Assert.True (player.feetSource.isPlaying);
	}

	[Fact]
	public void SpaceJumpsOutwardOnlyWithinTheJumpWindow ()
	{
		Collision ground = new Collision { contacts = new [] { new ContactPoint { normal = Vector3.up } } };
		Input.keysDown.Add ("space");
		// There is no ground contact yet, so Space gives no jump and the step leaves the ball
		// falling toward the centre at the origin.
		ball.SendMessage ("FixedUpdate");
		Assert.True (body.velocity.y < 0);

		ball.SendMessage ("OnCollisionStay", ground);
		Time.deltaTime = 1.5f;
		// 1.5 s after the contact is too late to jump, while 0.5 s, below, is in time.
		ball.SendMessage ("Update");
		ball.SendMessage ("FixedUpdate");
		Assert.True (body.velocity.y < 0);

		ball.SendMessage ("OnCollisionStay", ground);
		Time.deltaTime = 0.5f;
		ball.SendMessage ("Update");
		Input.keysDown.Clear (); // the press's frame ends before the next physics step
		ball.SendMessage ("FixedUpdate");
		// The jump points straight out from the centre: strongly up, with nothing along x.
		Assert.True (body.velocity.y > 4);
		Assert.Equal (0, body.velocity.x);
	}

	[Fact]
	public void SurfaceSpeedIsCappedButSpeedAboveTheCapIsKept ()
	{
		Input.axes["Horizontal"] = 10;
		ball.SendMessage ("FixedUpdate");
		// An input of 10 is held to maxSpeed, 5.
		Assert.Equal (5, body.velocity.x, 4);

		body.velocity = new Vector3 (8, 0, 0);
		Input.axes["Horizontal"] = 2;
		ball.SendMessage ("FixedUpdate");
		// Already at 8, above the cap, the ball keeps 8 instead of being slowed to 5.
		Assert.Equal (8, body.velocity.x, 4);
	}

	[Fact]
	public void HoldingRThreeSecondsExplodesThenReloadsTheLevel ()
	{
		GameObject cam = Make ("Camera", "MainCamera");
		cam.AddComponent<Camera> ();
		cam.transform.position = new Vector3 (0, 0, -10);
		Input.keysHeld.Add ("r");
		Time.deltaTime = 1.5f;
		ball.SendMessage ("Update");
		Assert.True (player.animator.GetBool ("Exploding"));
		Assert.Null (GameObject.Find ("Explosion"));
		ball.SendMessage ("Update");
		GameObject burst = GameObject.Find ("Explosion");
		// The camera sits at z -10 facing +z, so one unit in front of it is z -9; the burst is
		// also parented to that camera.
		Assert.Equal (new Vector3 (0, 0, -9), burst.transform.position);
		Assert.Same (cam.transform, burst.transform.parent);

		Time.deltaTime = 0.25f;
		MonoBehaviour.ResumeCoroutines ();
		Assert.NotNull (GameObject.Find ("Ball"));
		MonoBehaviour.ResumeCoroutines ();
		// The reload waits for more than one 0.25 s tick and at most two, then empties the scene.
		Assert.Null (GameObject.Find ("Ball"));
	}
}
