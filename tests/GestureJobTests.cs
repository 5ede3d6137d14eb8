using System;
using UnityEngine;
using Xunit;

// The figures' gestures, through frames of fingers handed to EasyTouch. The first figure stands at
// x = 0 under the screen's centre (400, 300); the second at x = -0.8, under (340, 300).
public class GestureJobTests : SceneTest
{
	static readonly Vector3 dragged = new Vector3(-0.5f, 0.2f, -0.2f);

	[Fact]
	public void TouchSelectsInEveryFigureAndSwitchesColliders()
	{
		GameObject a = Figure(), b = Figure();
		foreach (var (x, chosen, other) in new[] { (400, a, b), (340, b, a), (100, b, a) })
		{
			Touch(x, 300); Touch();
			Assert.All(new[] { a, b }, f => Assert.Same(chosen, f.GetComponent<MobileTouch>().selectedGameObject));
			Assert.False(chosen.GetComponent<BoxCollider>().enabled);
			Assert.True(other.GetComponent<BoxCollider>().enabled);
		}
	}

	[Fact]
	public void OneFingerDragsOnlyTheSelectedFigure()
	{
		GameObject a = Figure(), b = Figure();
		// Two fingers landing on b select it but do not drag it.
		Touch(340, 300, 600, 500); Touch(400, 340, 600, 500); Touch();
		Near(new Vector3(-0.8f, 0, 0), b.transform.position);
		// A finger landing on a drags it through On_TouchDown; one landing elsewhere swipes it on.
		Touch(400, 300); Touch(460, 340); Touch();
		Near(dragged, a.transform.position);
		Touch(100, 100); Touch(160, 140); Touch();
		Near(dragged * 2, a.transform.position);
		Near(new Vector3(-0.8f, 0, 0), b.transform.position);
		a.transform.position = new Vector3(0, 2.5f, 0);
		// Above y 2.4 the move up is dropped, the move down is not.
		Touch(100, 100); Touch(100, 140); Touch(100, 100); Touch();
		Near(new Vector3(0, 2.3f, 0.2f), a.transform.position);
	}

	[Fact]
	public void HorizontalTwoFingerSwipeTurnsTheSelectedFigure()
	{
		GameObject a = Figure(), b = Figure();
		Touch(400, 300); Touch();
		Touch(100, 100, 200, 100); Touch(100, 140, 200, 140); Touch();
		Assert.Equal(Quaternion.identity, a.transform.rotation);
		Touch(100, 100, 200, 100); Touch(140, 100, 240, 100); Touch();
		Assert.Equal(MathF.Sin(-5 * MathF.PI / 180), a.transform.rotation.y, 4);
		Assert.Equal(Quaternion.identity, b.transform.rotation);
	}

	[Fact]
	public void PinchScalesTheSelectedFigureAndLocksOutTheSwipe()
	{
		GameObject a = Figure();
		Touch(400, 300); Touch();
		a.transform.localScale = new Vector3(2, 2, 2);
		Vector3 pinched = new Vector3(1, 1, 1) * (2 + 10f / 30 / 2.5f);
		Touch(100, 100, 200, 100); Touch(95, 100, 205, 100);
		Near(pinched, a.transform.localScale);
		Touch(135, 100, 245, 100); Touch();
		Assert.Equal(Quaternion.identity, a.transform.rotation);
		Touch(100, 100, 200, 100); Touch(140, 100, 240, 100); Touch(135, 100, 245, 100); Touch();
		Near(pinched, a.transform.localScale);
		Touch(100, 100, 300, 100); Touch(199, 100, 201, 100); Touch();
		Assert.Equal(0.0001f, a.transform.localScale.x);
	}

	[Fact]
	public void DisabledOrDestroyedFigureIgnoresGestures()
	{
		GameObject a = Figure();
		Touch(400, 300); Touch();
		foreach (var (change, x) in new (Action, float)[] { (() => a.SetActive(false), 0), (() => a.SetActive(true), -0.5f), (() => GameObject.Destroy(a), -0.5f) })
		{
			change();
			Touch(100, 100); Touch(160, 140); Touch();
			Assert.Equal(x, a.transform.position.x, 3);
		}
	}
}
