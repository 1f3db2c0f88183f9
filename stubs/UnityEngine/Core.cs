// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, coroutines): only the members that src/ calls, plus what a host needs to build a
// scene. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A missing or destroyed object tests false.</summary>
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = source.Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removal happens at once here, so the object is gone for the rest of the current frame,
		/// unlike Unity, which delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject)
				((GameObject)obj).Remove ();
			else if (obj is Component) {
				Component c = (Component)obj;
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes in this stub, unlike Unity, which also calls OnEnable or OnDisable
		/// on the object's scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Attach (new T ());
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			// Only Awake is called here, unlike Unity, which also calls OnEnable on an enabled
			// script it adds to an active object.
			if (c is MonoBehaviour)
				Engine.Call (c, "Awake");
			return c;
		}

		public Component GetComponent (Type type)
		{
			return components.Find (type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		public Animation animation { get { return GetComponent<Animation> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public Component[] GetComponents () { return components.ToArray (); }

		/// <summary>Finds an active object of the loaded scene by name.</summary>
		public static GameObject Find (string name)
		{
			// A name containing "/" is matched as plain text in this stub, unlike Unity, which
			// reads it as a path through parents.
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.ToArray ())
				if (!(c is Transform))
					copy.Attach (c.Clone ());
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		internal void Remove ()
		{
			destroyed = true;
			Engine.objects.Remove (this);
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Remove ();
			if (transform.parent != null)
				transform.parent.children.Remove (transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }

		public Animation animation { get { return (Animation)GetComponent (typeof(Animation)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent (typeof(Rigidbody)); } }
		public Rigidbody2D rigidbody2D { get { return (Rigidbody2D)GetComponent (typeof(Rigidbody2D)); } }
		public Renderer renderer { get { return (Renderer)GetComponent (typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent (typeof(Collider)); } }
		public Camera camera { get { return (Camera)GetComponent (typeof(Camera)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent (typeof(AudioSource)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent (typeof(GUITexture)); } }

		internal virtual Component Clone ()
		{
			// Fields are copied shallowly, so references to the source's own objects and
			// components still point at the source, unlike Unity, which remaps them to the copy.
			Component c = (Component)MemberwiseClone ();
			c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return StartCoroutine (routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running routine: resumes next frame after a null, or once scaled time has passed a WaitForSeconds.</summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int steppedFrame = -1;
		internal bool done;

		internal void Step ()
		{
			steppedFrame = Engine.frame;
			try {
				done = !routine.MoveNext ();
			} catch (Exception e) {
				done = true;
				Debug.LogException (e);
			}
			WaitForSeconds wait = done ? null : routine.Current as WaitForSeconds;
			resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// The parent's scale is ignored in this stub, unlike Unity, whose world position also
			// scales localPosition by the parents' scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		/// <summary>Moves along the world's axes, or the object's own ones for Space.Self.</summary>
		public void Translate (Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.World ? translation : rotation * translation; }

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate (Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler (eulerAngles); }

		public void Rotate (Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis (angle, axis); }

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Vector3 point) { rotation = Quaternion.LookRotation (point - position); }

		/// <summary>
		/// Only direct children are matched by exact name here, unlike Unity, which also follows
		/// "/" paths.
		/// </summary>
		public Transform Find (string name) { return children.Find (c => c.name == name); }

		public Transform GetChild (int index) { return children [index]; }

		internal override Component Clone () { throw new InvalidOperationException ("a Transform is not copied alone"); }
	}
}
