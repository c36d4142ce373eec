/*
 * Checks that GravityBody, on LateUpdate, pushes its Rigidbody toward its attractor, and that with
 * no attractor or no body it changes nothing and its gravity vector stays zero.
 */
using UnityEngine;
using Xunit;

public class GravityTests : SceneTest
{
	[Fact]
	public void BodyIsPulledTowardTheAttractor ()
	{
		GravityAttractor planet = Make ("Planet").AddComponent<GravityAttractor> ();
		GameObject rock = Make ("Rock");
		rock.transform.position = new Vector3 (0, 10, 0);
		GravityBody body = rock.AddComponent<GravityBody> ();
		Rigidbody rigidbody = rock.AddComponent<Rigidbody> ();
		body.objectBody = rigidbody;
		rock.SendMessage ("LateUpdate");
		body.CurrentAttraction = planet;
		body.objectBody = null;
		rock.SendMessage ("LateUpdate");
		Assert.Equal (Vector3.zero, rigidbody.velocity);
		Assert.Equal (Vector3.zero, body.getGravVector ());

		body.objectBody = rigidbody;
		rock.SendMessage ("LateUpdate");
		Assert.True (Vector3.Dot (rigidbody.velocity.normalized, Vector3.up) < -0.9999f);
		// The velocity is the gravity vector times fixedDeltaTime, 0.02, which is what one
		// AddForce in Force mode gives in the stub.
		Assert.Equal (body.getGravVector () * Time.fixedDeltaTime, rigidbody.velocity);
	}
}
