// Replaces the EasyTouch gesture library, which is not here: written from MobileTouch's calls, with
// only what it uses.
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
	}
}
