/*
 * Builds a 64 by 64 unit terrain at (100, 10, 50) with PlaceStuff and runs its Start. The first
 * test checks the heights Start sets, the two-layer paint that follows them, and that rocks,
 * flowers and noise-chosen trees sit on the surface. The others check that RegenMap destroys and
 * replaces what was placed, and that a flower the taxi picks up leaves the placed list, moves to
 * the hand and survives RegenMap.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TerrainTests : SceneTest
{
	/// <summary>
	/// 33 heightmap points over 64 units puts a point every 2 units, 64 / (33 - 1) = 2.
	/// </summary>
	TerrainData data = new TerrainData { size = new Vector3 (64, 100, 64), heightmapWidth = 33, heightmapHeight = 33, alphamapWidth = 32, alphamapHeight = 32 };
	PlaceStuff place;

	public TerrainTests ()
	{
		GameObject terrain = Make ("Terrain");
		terrain.transform.position = new Vector3 (100, 10, 50);
		terrain.AddComponent<Terrain> ().terrainData = data;
		place = terrain.AddComponent<PlaceStuff> ();
		place.numberOfEachObjectToPlace = 4;
		place.objects = new [] { Make ("Rock") };
		place.trees = new [] { Make ("Tree") };
		place.flowers = new [] { Make ("Flower", "flower") };
		terrain.SendMessage ("Start");
	}

	[Fact]
	public void StartRaisesPaintsAndPlants ()
	{
		float[] heights = Enumerable.Range (0, 33 * 33).Select (i => data.GetHeight (i % 33, i / 33) / data.size.y).ToArray ();
		Assert.True (heights.Min () < heights.Max ());
		Assert.InRange (heights.Min (), 0, heights.Max ());
		// The highest point stays within 0.1167 of full height, at most 11.67 of the 100 units.
		Assert.InRange (heights.Max (), 0, 0.1167f);
		float[,,] map = data.GetAlphamaps (0, 0, 32, 32);
		for (int x = 0; x < 32; x++)
			for (int z = 0; z < 32; z++) {
				// Layer 0 is the height in units divided by 20 and layer 1 is the rest, so the two
				// sum to 1; the map is indexed [z, x].
				Assert.Equal (data.GetHeight (x, z) / 20, map[z, x, 0]);
				Assert.Equal (1, map[z, x, 0] + map[z, x, 1], 5);
			}

		float offset = (float)typeof (PlaceStuff).GetField ("perlinOffset", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (place);
		List<Vector3> trees = new List<Vector3> ();
		for (int x = 0; x < 33; x += 5)
			for (int z = 0; z < 33; z += 5)
				if (Mathf.PerlinNoise (x / 33f * 10 + offset, z / 33f * 10 + offset) >= .5f)
					trees.Add (new Vector3 (100 + 2 * x, 10 + data.GetHeight (x, z), 50 + 2 * z));
		Assert.Equal (4, place.everything.Count (o => o.name == "Rock"));
		Assert.Equal (4, place.everything.Count (o => o.tag == "flower"));
		// The trees must match in order too: x outer, z inner.
		Assert.Equal (trees, place.everything.Where (o => o.name == "Tree").Select (o => o.transform.position));
		Assert.Equal (8 + trees.Count, place.everything.Count);
		// Each placed object sits at the terrain's y of 10 plus the height sampled under it.
		Assert.All (place.everything, o => Assert.Equal (10 + Terrain.activeTerrain.SampleHeight (o.transform.position), o.transform.position.y));
	}

	[Fact]
	public void RegenMapReplacesThePlacedObjects ()
	{
		GameObject[] old = place.everything.ToArray ();
		place.RegenMap ();
		Transform[] live = Object.FindObjectsOfType<Transform> ();
		// None of the old objects is still in the scene.
		Assert.DoesNotContain (live, t => old.Contains (t.gameObject));
		Assert.Equal (8, place.everything.Count (o => o.name != "Tree"));
		Assert.All (place.everything, o => Assert.Contains (o.transform, live));
	}

	[Fact]
	public void PickedFlowerGoesToTheHandAndOutlastsRegenMap ()
	{
		GameObject taxi = Make ("Taxi");
		PickUpFlowers picker = taxi.AddComponent<PickUpFlowers> ();
		picker.hand = Make ("Hand").transform;
		picker.hand.position = new Vector3 (1, 2, 3);
		GameObject rock = place.everything.First (o => o.name == "Rock");
		GameObject flower = place.everything.First (o => o.tag == "flower");
		taxi.SendMessage ("OnTriggerEnter", rock.AddComponent<Collider> ());
		taxi.SendMessage ("OnTriggerEnter", flower.AddComponent<Collider> ());
		Assert.Contains (rock, place.everything);
		Assert.Null (rock.transform.parent);
		Assert.DoesNotContain (flower, place.everything);
		Assert.Same (picker.hand, flower.transform.parent);
		// The rock is left as it was; the flower is taken out of the list, parented to the hand
		// and moved onto it.
		Assert.Equal (picker.hand.position, flower.transform.position);

		place.RegenMap ();
		// Having left the list, the flower is not destroyed by RegenMap.
		Assert.Contains (flower.transform, Object.FindObjectsOfType<Transform> ());
	}
}
