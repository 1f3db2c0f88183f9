// Stand-in for the Unity player loop, which is not rebuilt here: it keeps the loaded scene's
// objects and running coroutines, runs one frame at a time (Start, FixedUpdate, bodies, Update,
// coroutines, LateUpdate, camera callbacks, OnGUI), loads scenes through the builders a host
// registers, and passes on the contacts and messages a host sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		/// <summary>The host's scene builders, by scene name.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static int frame;
		internal static string pendingLevel;

		/// <summary>Unloads every object and routine, then builds the named scene.</summary>
		public static bool Load (string scene)
		{
			if (!scenes.ContainsKey (scene)) {
				Debug.LogError ("Level '" + scene + "' couldn't be loaded because it is not a scene of the host");
				return false;
			}
			foreach (GameObject o in objects.ToArray ())
				o.Remove ();
			coroutines.Clear ();
			pendingLevel = null;
			Application.loadedLevelName = scene;
			scenes [scene] ();
			return true;
		}

		public static void Frame (float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live ())
				if (!b.started && Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			Each ("FixedUpdate");
			foreach (GameObject o in objects.ToArray ())
				if (o.activeInHierarchy)
					Move (o);
			Each ("Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.done && c.owner && c.steppedFrame != frame && Time.time >= c.resumeAt)
					c.Step ();
				if (c.done || !c.owner)
					coroutines.Remove (c);
			}
			Each ("LateUpdate");
			foreach (Camera cam in Camera.allCameras)
				foreach (string method in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
					foreach (Component c in cam.gameObject.GetComponents ())
						if (c is MonoBehaviour && Runs ((MonoBehaviour)c))
							Call (c, method);
			GUI.BeginFrame ();
			foreach (MonoBehaviour b in Live ())
				if (b.started && Runs (b)) {
					GUI.color = Color.white;
					GUI.skin = null;
					Call (b, "OnGUI");
				}
			Input.EndFrame ();
			if (pendingLevel != null)
				Load (pendingLevel);
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.ToArray ().SelectMany (o => o.GetComponents ()).OfType<MonoBehaviour> ().ToList ();
		}

		static bool Runs (MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Each (string method)
		{
			foreach (MonoBehaviour b in Live ())
				if (b.started && Runs (b))
					Call (b, method);
		}

		/// <summary>Bodies move by their velocity, except along frozen axes x and z; there is no gravity.</summary>
		static void Move (GameObject o)
		{
			Rigidbody body = o.GetComponent<Rigidbody> ();
			if (body) {
				Vector3 v = body.velocity;
				if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0)
					v.x = 0;
				if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
					v.z = 0;
				o.transform.position += v * Time.deltaTime;
			}
			Rigidbody2D body2D = o.GetComponent<Rigidbody2D> ();
			if (body2D)
				o.transform.position += (Vector3)body2D.velocity * Time.deltaTime;
		}

		/// <summary>
		/// Calls a method of a script by name, as a coroutine where it returns IEnumerator; false
		/// where the script has no such method. An exception is logged, as the player does.
		/// </summary>
		public static bool Call (Component c, string method, params object[] args)
		{
			MethodInfo m = c.GetType ().GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
			if (m == null)
				return false;
			try {
				ParameterInfo[] p = m.GetParameters ();
				object[] values = args.Select ((a, i) => a is string && p [i].ParameterType != typeof(string) ? Convert.ChangeType (a, p [i].ParameterType, CultureInfo.InvariantCulture) : a).ToArray ();
				IEnumerator routine = m.Invoke (c, values) as IEnumerator;
				if (routine != null)
					((MonoBehaviour)c).StartCoroutine (routine);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			} catch (Exception e) {
				Debug.LogException (e);
			}
			return true;
		}

		/// <summary>
		/// As SendMessage: calls the method on every enabled script of the object, inactive or not;
		/// returns how many had it.
		/// </summary>
		public static int Send (GameObject o, string method, params object[] args)
		{
			int count = 0;
			foreach (Component c in o.GetComponents ())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && Call (c, method, args))
					count++;
			return count;
		}

		/// <summary>
		/// A contact between two objects ("touch", "stay" or "leave"): trigger messages where either
		/// collider is a trigger, else collision messages, to the scripts of both. Returns what
		/// stopped it, or null.
		/// </summary>
		public static string Contact (string kind, GameObject a, GameObject b)
		{
			foreach (GameObject o in new[] { a, b }) {
				Collider c = o.GetComponent<Collider> ();
				if (!o.activeInHierarchy || !c || !c.enabled)
					return o.name + " is inactive or has no enabled collider";
			}
			bool trigger = a.GetComponent<Collider> ().isTrigger || b.GetComponent<Collider> ().isTrigger;
			string phase = kind == "touch" ? "Enter" : kind == "stay" ? "Stay" : "Exit";
			Vector3 relative = Velocity (a) - Velocity (b);
			foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } }) {
				GameObject self = pair [0], other = pair [1];
				if (trigger) {
					Send (self, "OnTrigger" + phase, other.GetComponent<Collider> ());
					continue;
				}
				CharacterController controller = self.GetComponent<CharacterController> ();
				if (controller && kind != "leave" && other.transform.position.y < self.transform.position.y)
					controller.isGrounded = true;
				Send (self, "OnCollision" + phase, new Collision (other, relative));
				Send (self, "OnCollision" + phase + "2D", new Collision2D (self, other, relative));
				relative = -relative;
			}
			return null;
		}

		static Vector3 Velocity (GameObject o)
		{
			Rigidbody body = o.GetComponent<Rigidbody> ();
			Rigidbody2D body2D = o.GetComponent<Rigidbody2D> ();
			return body ? body.velocity : body2D ? (Vector3)body2D.velocity : Vector3.zero;
		}
	}
}
