// A stand-in for the Unity engine: objects, components and the transform tree, written from the game's calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy (Object o)
		{
			if (o is GameObject go)
				Engine.Remove (go);
			else if (o is Component c && c.gameObject.components.Remove (c)) {
				// Here a component is removed from its object and marked destroyed at once, unlike
				// Unity, which destroys it only after the current frame's update.
				c.destroyed = true;
				Engine.StopRoutines (c);
			}
		}

		public static void DontDestroyOnLoad (Object o)
		{
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			var changed = GetComponentsInChildren<MonoBehaviour> ().Where (b => b.isActiveAndEnabled).ToList ();
			active = value;
			if (value)
				changed = GetComponentsInChildren<MonoBehaviour> ().Where (b => b.isActiveAndEnabled).ToList ();
			foreach (var b in changed) {
				if (!value)
					Engine.StopRoutines (b);
				Engine.Call (b, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// No Awake or OnEnable is run here, unlike Unity, which calls them at once on an
			// active object.
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		internal IEnumerable<T> GetComponentsInChildren<T> () where T : Component
		{
			return components.OfType<T> ().Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ()));
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver (methodName, value, options, false);
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options)
		{
			Deliver (methodName, null, options, true);
		}

		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver (methodName, parameter, options, true);
		}

		void Deliver (string methodName, object value, SendMessageOptions options, bool toChildren)
		{
			var targets = (toChildren ? GetComponentsInChildren<MonoBehaviour> () : components.OfType<MonoBehaviour> ()).ToList ();
			bool received = false;
			foreach (var b in targets)
				if (b && b.gameObject.activeInHierarchy)
					received |= Engine.Call (b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;

		/// <summary>
		/// Only positions are added up in this stub; Unity also applies each parent's rotation and
		/// scale.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
		public int childCount { get { return children.Count; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				// Here the local position is kept, so the object moves with its new parent;
				// Unity's parent setter keeps the world position instead.
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}
}
