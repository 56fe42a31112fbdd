// A plain stand-in for the Unity engine's objects and player loop: Object, GameObject, Component,
// Transform, RectTransform, Behaviour and MonoBehaviour, and Engine, through which the host runs
// frames. It keeps the object tree and calls the scripts; it renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones the object with its components and children into the scene, named "X(Clone)".
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = original.Clone();
			copy.name = original.name + "(Clone)";
			Engine.roots.Add(copy.transform);
			return copy;
		}

		/// <summary>
		/// Takes the object out of the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// A new root object of the scene. RectTransform among the components takes the place of its
		/// Transform, as in Unity.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform();
			Attach(transform);
			Engine.roots.Add(transform);
			foreach (Type type in components)
			{
				if (type != typeof(RectTransform))
					Attach((Component)Activator.CreateInstance(type));
			}
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// An active object by name, or by its path from a root ("Scene/Poles").
		/// </summary>
		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			foreach (Transform t in Engine.Objects())
			{
				Transform found = null;
				if (slash < 0 && t.name == name)
					found = t;
				else if (0 <= slash && t.parent == null && t.name == name.Substring(0, slash))
					found = t.Find(name.Substring(slash + 1));
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		internal GameObject Clone()
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = new List<Component>();
			foreach (Component component in components)
			{
				Component clone = component.CloneFor(copy);
				if (clone is Transform t)
					copy.transform = t;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone().transform.SetParent(copy.transform, false);
			return copy;
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.MarkDestroyed();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>
	/// Place in the tree. Rotation and scale are held but do not carry to the children: the world
	/// position is the parent's position plus the local position.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1.0f, 1.0f, 1.0f);
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// A child by name or path ("Screen/TitlePanel"), active or not.
		/// </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(child => child.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			Detach();
			this.parent = parent;
			(parent == null ? Engine.roots : parent.children).Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void Rotate(Vector3 eulers)
		{
			localEulerAngles += eulers;
		}

		internal void Detach()
		{
			(parent == null ? Engine.roots : parent.children).Remove(this);
			parent = null;
		}

		internal override Component CloneFor(GameObject owner)
		{
			Transform copy = (Transform)base.CloneFor(owner);
			copy.parent = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// A script. Engine calls its Awake, Start and Update by name, as Unity does.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// The host's side of the player loop: the scene's roots and one frame at a time.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Object> destroyQueue = new List<Object>();

		/// <summary>
		/// Starts afresh, as a new run of the player: an empty scene at time 0, no tweens, no input,
		/// full volume and a 720x1280 screen.
		/// </summary>
		public static void Reset()
		{
			roots.Clear();
			destroyQueue.Clear();
			DG.Tweening.DOTween.playing.Clear();
			Time.time = 0.0f;
			Input.mousePosition = Vector3.zero;
			Input.held = false;
			AudioListener.volume = 1.0f;
			RenderSettings.skybox = null;
			Screen.SetResolution(720, 1280, true);
		}

		/// <summary>
		/// Every object of the scene, parents before their children.
		/// </summary>
		public static List<Transform> Objects()
		{
			List<Transform> all = new List<Transform>();
			foreach (Transform root in roots)
				Collect(root, all);
			return all;
		}

		private static void Collect(Transform t, List<Transform> all)
		{
			all.Add(t);
			foreach (Transform child in t.children)
				Collect(child, all);
		}

		/// <summary>
		/// One frame: Awake, then Start, once each, then Update on the active objects' enabled
		/// scripts; the tweens; the objects destroyed during the frame; then the clock moves on.
		/// </summary>
		public static void Frame()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (Transform t in Objects())
			{
				foreach (Component component in t.gameObject.components)
				{
					if (component is MonoBehaviour script && t.gameObject.activeInHierarchy)
						scripts.Add(script);
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.awoken)
				{
					script.awoken = true;
					script.Call("Awake");
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.enabled && !script.started)
				{
					script.started = true;
					script.Call("Start");
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.enabled && script.gameObject.activeInHierarchy)
					script.Call("Update");
			}
			DG.Tweening.DOTween.Update(Time.deltaTime);
			foreach (Object obj in destroyQueue)
			{
				if (obj is GameObject gameObject)
				{
					gameObject.transform.Detach();
					gameObject.MarkDestroyed();
				}
			}
			destroyQueue.Clear();
			Time.time += Time.deltaTime;
		}
	}
}
