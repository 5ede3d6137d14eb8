/*
 * Hooks handlers onto the recogniser's static events in the constructor and takes them off in
 * Dispose, so each test records only what the latest touch start picked and the latest tap hit.
 * Because the events are static, a handler left subscribed would keep writing into a finished
 * test's fields.
 */
using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

// The recogniser's rules that selection rests on: what a landing finger picks, and when a lift is a tap.
public class GestureRuleTests : SceneTest, IDisposable
{
	GameObject picked, tapped;
	readonly Action<Gesture> pick, tap;

	public GestureRuleTests()
	{
		EasyTouch.On_TouchStart += pick = gesture => picked = gesture.pickedObject;
		EasyTouch.On_SimpleTap += tap = gesture => tapped = gesture.pickedObject;
	}

	public void Dispose()
	{
		EasyTouch.On_TouchStart -= pick;
		EasyTouch.On_SimpleTap -= tap;
	}

	// A box 1 x 3 x 1 standing at (0, 0, z).
	static GameObject Box(string name, float z)
	{
		GameObject box = Make(name);
		box.transform.position = new Vector3(0, 0, z);
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.size = new Vector3(1, 3, 1);
		collider.center = new Vector3(0, 1.5f, 0);
		return box;
	}

	/// <summary>
	/// One landing frame and then an empty frame; the result is whatever the landing frame picked.
	/// </summary>
	GameObject Picked(float x, float y)
	{
		Touch(x, y);
		Touch();
		return picked;
	}

	[Fact]
	public void PickHitsTheNearestActiveEnabledBoxInItsOwnSpace()
	{
		GameObject far = Box("far", 2), near = Box("near", 0);
		// Both boxes stand under the screen centre. The ray from the camera at z = -10 meets
		// near's front face at z = -0.5 before far's at 1.5.
		Assert.Same(near, Picked(400, 300));
		near.GetComponent<BoxCollider>().enabled = false;
		Assert.Same(far, Picked(400, 300));
		far.SetActive(false);
		near.GetComponent<BoxCollider>().enabled = true;
		near.transform.Rotate(new Vector3(90, 0, 0));
		Assert.Null(Picked(400, 300));
		// Turned 90 degrees about x, near lies along +z with y from -0.5 to 0.5. Pixel y 248 tilts
		// the ray by (2·248/600 − 1)·tan 30° ≈ −0.1 per unit, so after 10 units it falls from y 1
		// to y 0 and meets the box.
		Assert.Same(near, Picked(400, 248));
	}

	[Fact]
	public void OnlyAFingerLiftedUnmovedTaps()
	{
		GameObject box = Box("box", 0);
		// The 60-pixel move sets moved, so the lift raises no tap.
		Touch(400, 300); Touch(460, 300); Touch();
		Assert.Null(tapped);
		// The repeated frame has a zero delta, so moved stays false and the lift taps.
		Touch(400, 300); Touch(400, 300); Touch();
		Assert.Same(box, tapped);
	}
}
