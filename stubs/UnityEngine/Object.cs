// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): objects, their children and components, messages, clones.
// Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy (Object obj) {
			// Only a GameObject can be destroyed here; a component fails the cast, where Unity
			// removes it from its object.
			Engine.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			Transform t = target is Component ? ((Component)target).transform : ((GameObject)target).transform;
			while (t.parent != null) t = t.parent;
			Engine.kept.Add(t.gameObject);
		}

		// A copy of the object and its children at the scene's root; Awake runs when all of it is made.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Engine.holdAwake++;
			GameObject copy = Clone((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			Engine.holdAwake--;
			Engine.FlushAwake();
			return copy;
		}

		static GameObject Clone (GameObject orig, Transform parent) {
			GameObject copy = new GameObject(orig.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = orig.transform.localPosition;
			copy.transform.localScale = orig.transform.localScale;
			copy.activeSelf = orig.activeSelf;
			foreach (Component c in orig.components) {
				if (c is Transform) continue;
				Component n = copy.AddComponent(c.GetType());
				// Only public fields are copied, and references into the original stay pointed at
				// it; Unity also copies serialized private fields and redirects such references to
				// the copy.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object v = f.GetValue(c);
					f.SetValue(n, v is UIRect.AnchorPoint ? ((UIRect.AnchorPoint)v).Copy() : v);
				}
			}
			foreach (Transform child in orig.transform) Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			AddComponent(typeof(Transform));
			Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		// Adds the component class of that name, as Unity 4's AddComponent(string) does.
		public Component AddComponent (string className) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == className && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
			throw new ArgumentException("No component class named " + className);
		}

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// Awake runs here even on an inactive object; Unity waits until the object is first
			// activated.
			if (c is MonoBehaviour) {
				Engine.awakeQueue.Add((MonoBehaviour)c);
				Engine.FlushAwake();
			}
			return c;
		}

		// Calls the method of that name on each script of the object, with the argument converted.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool found = false;
			// Inactive objects get the message here too; Unity sends none to them.
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (m == null) continue;
				found = true;
				ParameterInfo[] p = m.GetParameters();
				Engine.Call(c, m, p.Length == 0 ? null : new object[] { Convert.ChangeType(value, p[0].ParameterType) });
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		// An active object anywhere in the scene, by name.
		public static GameObject Find (string name) {
			foreach (GameObject root in Engine.roots.ToArray()) {
				GameObject found = Find(root.transform, name);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject Find (Transform t, string name) {
			if (!t.gameObject.activeSelf) return null;
			if (t.gameObject.name == name) return t.gameObject;
			foreach (Transform child in t) {
				GameObject found = Find(child, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentT; }
			set {
				// The local position is kept here; Unity by default keeps the world position and
				// changes the local one.
				if (parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(gameObject);
				parentT = value;
				if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Transform FindChild (string name) {
			foreach (Transform child in children) if (child.gameObject.name == name) return child;
			return null;
		}

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	}
}
