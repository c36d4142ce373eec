using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The stand-in's scene is one static list: each test begins with an empty scene and no input.
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Application.LoadLevel (0);
		Input.keysHeld.Clear ();
		Input.keysDown.Clear ();
		Input.axes.Clear ();
	}

	protected static GameObject Make (string name, string tag = "Untagged")
	{
		return new GameObject (name) { tag = tag };
	}
}
