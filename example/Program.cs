// Plays the host's part that Unity plays for the scripts: makes the scene, sends Unity's messages
// through the stand-in, and hands over the fingers and clicks typed on standard input, a command a line.
using System;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;

// Printed when a command fails without an inner exception.
const string commands = "commands: figure NAME TAG SCALE | model | touch X Y [X2 Y2] | up | click X Y"
	+ " | send NAME METHOD [NUMBER] | active NAME 0|1 | destroy NAME | world X Y";
// Only Main Camera gets a Camera component, so Camera.main, found by its tag, is the one the
// picking ray comes from.
Make("AR Camera", "ARCamera").transform.position = new Vector3(0, 1, -10);
Make("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 1, -10);
// Holds the words of the current line; F reads from it.
string[] a = null;
string line;
while ((line = Console.ReadLine()) != null)
{
	a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 0)
		continue;
	Console.WriteLine("> " + line);
	try
	{
		switch (a[0])
		{
			case "figure":
				// A tag of "-" makes the figure Untagged.
				GameObject figure = Make(a[1], a[2] == "-" ? "Untagged" : a[2]);
				figure.transform.localScale = new Vector3(1, 1, 1) * F(3);
				// AddComponent has already sent Awake and OnEnable, so Start comes after them, as
				// it does under Unity.
				Start(figure.AddComponent<MobileTouch>());
				break;
			case "model":
				foreach (string part in new[] { "tou1", "tou2", "dress", "woman", "suit", "Bone.017" })
					Make(part, "Untagged");
				// The parts are made first so they already exist when Rehandle's Start runs.
				Start(Make("model", "Untagged").AddComponent<Rehandle>());
				break;
			case "touch":
			case "up":
				// "up" has one word, so 1 / 2 = 0 and the frame has no fingers. "touch 1 2 3 4"
				// gives two fingers, (1, 2) and (3, 4).
				EasyTouch.Frame(Enumerable.Range(0, a.Length / 2).Select(i => new Vector2(F(2 * i + 1), F(2 * i + 2))).ToArray());
				break;
			case "click":
				GUI.click = new Vector2(F(1), F(2));
				foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
					go.SendMessage("OnGUI");
				// Cleared so that a later OnGUI pass sees no click.
				GUI.click = null;
				break;
			case "send":
				Find(a[1]).SendMessage(a[2], a.Length > 3 ? F(3) : null);
				break;
			case "active":
				Find(a[1]).SetActive(a[2] == "1");
				break;
			case "destroy":
				GameObject.Destroy(Find(a[1]));
				break;
			case "world":
				Console.WriteLine(MobileTouch.GetWorldPos(new Vector2(F(1), F(2))));
				break;
			default:
				throw new FormatException();
		}
	}
	catch (Exception e)
	{
		// Scripts are called through reflection, so their exceptions come wrapped and the inner
		// one is shown. Parse errors, missing words, unknown names and unknown commands print the
		// usage instead.
		Console.WriteLine(e.InnerException ?? (object)commands);
		continue;
	}
	foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		Console.WriteLine($"  {go.name} {go.tag} {(go.activeSelf ? "active" : "inactive")} position {go.transform.position}"
			+ $" rotation {go.transform.rotation} scale {go.transform.localScale} collider {(box == null ? "none" : box.enabled ? "on" : "off")}");
	}
}

float F(int i) => float.Parse(a[i]);

// Includes inactive objects, so "active NAME 1" can find a hidden one. When names repeat, the
// first match wins.
GameObject Find(string name) => Resources.FindObjectsOfTypeAll<GameObject>().First(go => go.name == name);

GameObject Make(string name, string tag) => new GameObject(name) { tag = tag };

void Start(Component script) => script.gameObject.SendMessage("Start");
