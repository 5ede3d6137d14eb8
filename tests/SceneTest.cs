using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part: each test starts from a scene that holds only the main camera, at
// (0, 1, -10) looking along +z over 800 x 600 pixels.
public abstract class SceneTest
{
	protected SceneTest()
	{
		foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
			GameObject.Destroy(go);
		EasyTouch.Frame();
		Make("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 1, -10);
	}

	protected static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

	// A figure 1 x 3 x 1 in the world at scale 0.06, started as the host starts it.
	protected static GameObject Figure(string tag = "MeshWithoutScale", Vector3 at = default)
	{
		GameObject figure = Make("figure", tag);
		figure.transform.position = at;
		figure.transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
		figure.AddComponent<MobileTouch>();
		figure.SendMessage("Start");
		return figure;
	}

	protected static void Near(Vector3 want, Vector3 got)
	{
		Assert.Equal(want.x, got.x, 3);
		Assert.Equal(want.y, got.y, 3);
		Assert.Equal(want.z, got.z, 3);
	}

	// One frame with these fingers down, given as x, y pairs.
	protected static void Touch(params float[] xy) =>
		EasyTouch.Frame(Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray());
}
