// Stand-in for the Unity engine, which hosts the scripts of src/ and is not here: the scene, its
// objects and components, and the engine's messages, with only the members that the scripts, the
// host and stubs/EasyTouch call. The host makes the objects and sends Start and OnGUI itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();

		public string name;

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

		// Finds active objects only; the array is of the type asked for.
		public static Object[] FindObjectsOfType(Type type)
		{
			GameObject[] found = scene.Where(go => go.activeSelf && type.IsInstanceOfType(go)).ToArray();
			Array array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}

		public static void Destroy(GameObject go)
		{
			if (go.activeSelf)
				go.SendMessage("OnDisable");
			go.SendMessage("OnDestroy");
			scene.Remove(go);
		}
	}

	public static class Resources
	{
		// Unlike FindObjectsOfType, finds inactive objects too.
		public static T[] FindObjectsOfTypeAll<T>() => Object.scene.OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindObjectsOfType<GameObject>().FirstOrDefault(go => go.tag == tag);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf)
			{
				Send(component, "Awake", null);
				Send(component, "OnEnable", null);
			}
			return component;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			SendMessage(value ? "OnEnable" : "OnDisable");
		}

		// Calls the method of that name, private ones too, on each MonoBehaviour of this object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				Send(component, methodName, value == null ? null : new[] { value });
		}

		static void Send(Component component, string methodName, object[] args)
		{
			if (component is MonoBehaviour)
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

		public void Rotate(Vector3 axis, float angle, Space relativeTo) =>
			rotation = relativeTo == Space.Self ? rotation * Quaternion.AngleAxis(angle, axis) : Quaternion.AngleAxis(angle, axis) * rotation;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1), center;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// A pinhole camera at its transform, looking along its forward axis, over the screen's pixels
		// (origin bottom-left).
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class Time
	{
		public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
	}

	public static class GUI
	{
		// The click that the host hands over for one OnGUI pass, in GUI pixels (origin top-left); the
		// button that it lands on uses it up.
		public static Vector2? click;

		public static bool Button(Rect position, string text)
		{
			if (click is Vector2 point && position.Contains(point))
			{
				click = null;
				return true;
			}
			return false;
		}
	}

	// There is no Android here: each member throws.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) => throw new NotSupportedException();

		public T Call<T>(string methodName, params object[] args) => throw new NotSupportedException();
		public void Call(string methodName, params object[] args) => throw new NotSupportedException();
		public T GetStatic<T>(string fieldName) => throw new NotSupportedException();
		public T CallStatic<T>(string methodName, params object[] args) => throw new NotSupportedException();
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
