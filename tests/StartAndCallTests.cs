/*
 * Checks how the two scripts start and the calls made on them. MobileTouch figures come from
 * SceneTest.Figure. The Rehandle model is started by a Start message, and its buttons are pressed
 * by setting GUI.click around a single OnGUI pass. Model and Click do what the host's model and
 * click commands do, except that Click sends OnGUI to the model alone.
 */
using System;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

public class StartAndCallTests : SceneTest
{
	static readonly string[] parts = { "tou1", "tou2", "dress", "woman", "suit", "Bone.017" };

	static GameObject Model()
	{
		GameObject model = Make("model");
		model.AddComponent<Rehandle>();
		model.SendMessage("Start");
		return model;
	}

	static void Click(GameObject model, float x, float y)
	{
		GUI.click = new Vector2(x, y);
		model.SendMessage("OnGUI");
		// Cleared so that a later OnGUI pass sees no click.
		GUI.click = null;
	}

	[Fact]
	public void StartSetsFrameRateSizesCollidersAndLinesUpFigures()
	{
		GameObject[] line = Enumerable.Range(0, 6).Select(i => Figure(i == 0 ? "MeshWithoutScale" : "Untagged", new Vector3(3, 2, 1))).ToArray();
		// The position given is replaced along x: the six figures get 0, -0.8, 0.8, -1.6, 1.6 and
		// then 0 again. The ARMesh and UMA figures below keep theirs.
		Assert.Equal(new[] { 0f, -0.8f, 0.8f, -1.6f, 1.6f, 0f }, line.Select(f => f.transform.position.x));
		// In the stub, deltaTime is 1 / targetFrameRate, so this shows the frame rate set to 30.
		Assert.Equal(1 / 30f, Time.deltaTime);
		Assert.NotNull(line[0].GetComponent<EasyTouch>());
		BoxCollider small = line[0].GetComponent<BoxCollider>(), large = line[1].GetComponent<BoxCollider>();
		// In both sizes the centre sits at half the height, so the box stands on the figure's
		// origin.
		Near(new Vector3(16.5f, 50, 16.5f), small.size);
		Near(new Vector3(0, 25, 0), small.center);
		Near(new Vector3(1000, 3000, 1000), large.size);
		Near(new Vector3(0, 1500, 0), large.center);
		foreach (string tag in new[] { "ARMesh", "UMA" })
			Near(new Vector3(3, 2, 1), Figure(tag, new Vector3(3, 2, 1)).transform.position);
	}

	[Fact]
	public void PublicCallsTipPlaceProjectAndListFigures()
	{
		Make("AR Camera", "ARCamera");
		GameObject figure = Figure(), hidden = Figure();
		Figure("ARMesh");
		hidden.SetActive(false);
		figure.SendMessage("Rotation");
		Near(new Vector3(0, 0, 1), figure.transform.rotation * Vector3.up);
		figure.SendMessage("Centralize", 1.5f);
		Near(new Vector3(1.5f, 0, 0), figure.transform.position);
		// The centre pixel maps to the camera's own x and y at z = 0. At the right edge, x is 10 ·
		// tan 30° · 800/600 ≈ 7.70.
		Near(new Vector3(0, 1, 0), MobileTouch.GetWorldPos(new Vector2(400, 300)));
		Near(new Vector3(10 * MathF.Tan(MathF.PI / 6) * 4 / 3, 1, 0), MobileTouch.GetWorldPos(new Vector2(800, 300)));
		// Only the active figure tagged MeshWithoutScale is listed; the hidden figure and the
		// ARMesh figure are left out.
		Assert.Equal(new[] { figure }, figure.GetComponent<MobileTouch>().gameObjects().Cast<GameObject>());
	}

	[Fact]
	public void RehandleHidesEachPartFoundByExactName()
	{
		// Making suit2 instead of suit shows that a name that only starts with a part's name is
		// not hidden.
		GameObject[] found = parts.Where(name => name != "suit").Select(name => Make(name)).ToArray();
		GameObject other = Make("suit2");
		Model();
		Assert.All(found, part => Assert.False(part.activeSelf));
		Assert.True(other.activeSelf);
	}

	[Fact]
	public void EachButtonTogglesItsPartOnceAClick()
	{
		GameObject[] found = parts.Select(name => Make(name)).ToArray();
		GameObject model = Model(), bone = found[5];
		// Each tuple is a click point inside one button and the index of the part that button
		// shows.
		foreach (var (x, y, part) in new[] { (50, 25, 0), (150, 25, 1), (250, 75, 2), (150, 75, 3), (50, 75, 4) })
		{
			Click(model, x, y);
			Assert.Equal(new[] { part }, Enumerable.Range(0, 6).Where(i => found[i].activeSelf));
			Click(model, x, y);
			Assert.DoesNotContain(found, go => go.activeSelf);
		}
		// This button scales Bone.017 instead of toggling it: the first click doubles it and the
		// second restores it.
		Click(model, 250, 25);
		Near(new Vector3(2, 2, 2), bone.transform.localScale);
		Click(model, 250, 25);
		Near(new Vector3(1, 1, 1), bone.transform.localScale);
	}
}
