// Stand-in for the Unity engine: only the members that LinePuzzle, its example and its tests call.
// Nothing is drawn and there is no collision solver; Engine.Frame plays Unity's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the whole hierarchy; fields that point inside the original point at the copies.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name += "(Clone)";
			copy.activeSelf = true;
			copy.transform.position = position;
			foreach (Component component in map.Values.OfType<Component>())
			{
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						field.SetValue(component, Remap(field.GetValue(component), map));
					}
				}
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Array array)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Remap(array.GetValue(i), map), i);
				}
				return array;
			}
			return value is Object obj && map.TryGetValue(obj, out Object copy) ? copy : value;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component component in original.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.started = false;
				}
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in original.transform)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Removes at once and calls no OnDestroy; Unity destroys at the end of the frame.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			obj.transform.parent = null;
			foreach (Transform transform in obj.GetComponentsInChildren<Transform>())
			{
				Engine.objects.Remove(transform.gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Returns the last created object of that name, inactive ones too; Unity's Find returns
		/// only active objects.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FindLast(o => o.name == name);

		/// <summary>
		/// Deactivating calls no OnDisable, and enabling still calls OnEnable under an inactive
		/// parent. Unity calls OnDisable, and calls OnEnable only when the object becomes active in
		/// the hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling)
			{
				Enable();
			}
		}

		void Enable()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
			{
				Engine.Call(behaviour, "OnEnable", null);
			}
			foreach (Transform child in transform)
			{
				if (child.gameObject.activeSelf)
				{
					child.gameObject.Enable();
				}
			}
		}

		// Calls the method, private too, on each behaviour, as Unity's physics and buttons do.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Call(behaviour, methodName, value);
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Includes components on inactive children; Unity's call without includeInactive skips
		/// them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => components.Prepend(transform).OfType<T>()
			.Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// Ignores parent rotation and scale; Unity applies both.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform Find(string name) => children.Find(c => c.gameObject.name == name);

		/// <summary>
		/// Only adds to eulerAngles and ignores relativeTo; Unity composes the rotation in the
		/// given space.
		/// </summary>
		public void Rotate(Vector3 axis, float angle, Space relativeTo) => eulerAngles += axis * angle;

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Engine.routines.Add(routine);
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();

		// No renderer: screen and world points are the same.
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	/// <summary>
	/// AddForce ignores the mode and adds the force straight to velocity; Unity's Force mode scales
	/// by time and mass.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
		public bool freezeRotation;

		// Mass 1: an impulse adds to the velocity.
		public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
	}

	public class Collider2D : Behaviour
	{
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
	}

	public class Collision2D
	{
		public GameObject gameObject;

		public Collision2D(GameObject gameObject) => this.gameObject = gameObject;
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get => positions.Length;
			set => Array.Resize(ref positions, value);
		}

		public void SetPosition(int index, Vector3 position) => positions[index] = position;

		public int GetPositions(Vector3[] result)
		{
			positions.CopyTo(result, 0);
			return positions.Length;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1);
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0), forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public enum ForceMode2D { Force, Impulse }

	public enum Space { World, Self }

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// The example sets mousePosition and mouseHeld; the down and up edges are taken against the last frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool wasHeld;

		/// <summary>
		/// The button number is ignored; Unity reports each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) => mouseHeld;

		public static bool GetMouseButtonDown(int button) => mouseHeld && !wasHeld;

		public static bool GetMouseButtonUp(int button) => !mouseHeld && wasHeld;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1 : 0;
	}

	// Unity's frame loop, which the example and the tests drive: Start, physics, Update, coroutines, tweens.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<IEnumerator> routines = new List<IEnumerator>();
		internal static string sceneToLoad;
		internal static AsyncOperation loading;

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			if (sceneToLoad != null)
			{
				string scene = sceneToLoad;
				sceneToLoad = null;
				SceneManager.LoadScene(scene);
				loading.isDone = true;
			}
			List<MonoBehaviour> behaviours = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			foreach (Rigidbody2D body in Active<Rigidbody2D>())
			{
				body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
				body.transform.position += (Vector3)body.velocity * deltaTime;
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (objects.Contains(behaviour.gameObject))
				{
					Call(behaviour, "Update", null);
				}
			}
			foreach (IEnumerator routine in routines.ToList())
			{
				if (routine.Current is WaitForSeconds wait && (wait.seconds -= deltaTime) > 0)
				{
					continue;
				}
				if (routines.Contains(routine) && !routine.MoveNext())
				{
					routines.Remove(routine);
				}
			}
			LeanTween.Advance(deltaTime);
			Input.wasHeld = Input.mouseHeld;
		}

		static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

		internal static void Call(MonoBehaviour behaviour, string method, object value)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
