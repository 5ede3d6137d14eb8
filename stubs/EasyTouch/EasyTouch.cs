// Replaces the EasyTouch gesture library, which is not here: a small recogniser written from
// MobileTouch's calls, with only what it uses. The host hands it the fingers of each frame.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		public GameObject pickedObject;
		public Vector2 deltaPosition;
		public int touchCount;
		public EasyTouch.SwipeDirection swipe;
		public float deltaPinch;
	}

	public class EasyTouch : MonoBehaviour
	{
		public enum SwipeDirection { None, Left, Right, Up, Down }

		public static event Action<Gesture> On_TouchStart, On_TouchDown, On_SimpleTap, On_Swipe, On_SwipeStart2Fingers,
			On_Swipe2Fingers, On_SwipeEnd2Fingers, On_Pinch, On_PinchEnd, On_TouchUp2Fingers;

		static Vector2[] last = new Vector2[0];
		static GameObject picked;
		static bool moved, pinching, swiping;

		// One frame: the screen positions (pixels, origin bottom-left) of the fingers down, recognised
		// once for all figures against the last frame's.
		public static void Frame(params Vector2[] fingers)
		{
			Vector2[] was = last;
			last = fingers;
			int count = fingers.Length;
			if (count > 0 && was.Length == 0)
			{
				picked = Pick(fingers[0]);
				moved = false;
				Raise(On_TouchStart, count, default);
			}
			else if (count > 0)
			{
				Vector2 delta = fingers[0] - was[0];
				moved |= delta.magnitude > 0;
				Raise(On_TouchDown, count, delta);
				// A touch that landed on an object is a drag, not a swipe.
				if (count == 1 && was.Length == 1 && delta.magnitude > 0 && picked == null)
					Raise(On_Swipe, 1, delta);
				if (count > 1 && was.Length > 1)
				{
					Vector2 other = fingers[1] - was[1];
					float pinch = (fingers[0] - fingers[1]).magnitude - (was[0] - was[1]).magnitude;
					if (pinch != 0)
					{
						pinching = true;
						Raise(On_Pinch, 2, delta, pinch);
					}
					if (delta.x * other.x + delta.y * other.y > 0)
					{
						if (!swiping)
							Raise(On_SwipeStart2Fingers, 2, delta);
						swiping = true;
						Raise(On_Swipe2Fingers, 2, (delta + other) / 2);
					}
				}
			}
			else if (was.Length == 1 && !moved)
				Raise(On_SimpleTap, 1, default);
			if (count < 2 && was.Length > 1)
			{
				if (pinching)
					Raise(On_PinchEnd, 2, default);
				if (swiping)
					Raise(On_SwipeEnd2Fingers, 2, default);
				pinching = swiping = false;
				Raise(On_TouchUp2Fingers, 2, default);
			}
		}

		static void Raise(Action<Gesture> handler, int touchCount, Vector2 delta, float pinch = 0)
		{
			SwipeDirection swipe = Math.Abs(delta.x) >= Math.Abs(delta.y) ? (delta.x < 0 ? SwipeDirection.Left : SwipeDirection.Right)
				: (delta.y < 0 ? SwipeDirection.Down : SwipeDirection.Up);
			handler?.Invoke(new Gesture { pickedObject = picked, deltaPosition = delta, touchCount = touchCount, swipe = swipe, deltaPinch = pinch });
		}

		// The object first hit by the main camera's ray, among active objects with an enabled box
		// collider, taken in the object's own space.
		static GameObject Pick(Vector2 point)
		{
			Ray ray = Camera.main.ScreenPointToRay(point);
			GameObject hit = null;
			float nearest = float.PositiveInfinity;
			foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled)
					continue;
				Quaternion back = Quaternion.Inverse(go.transform.rotation);
				Vector3 origin = back * (ray.origin - go.transform.position), direction = back * ray.direction;
				float enter = 0, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float scale = go.transform.localScale[i];
					float near = ((box.center[i] - box.size[i] / 2) * scale - origin[i]) / direction[i];
					float far = ((box.center[i] + box.size[i] / 2) * scale - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(near, far));
					exit = Math.Min(exit, Math.Max(near, far));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hit = go;
				}
			}
			return hit;
		}
	}
}
