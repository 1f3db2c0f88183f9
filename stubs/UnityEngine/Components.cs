// Stand-in for Unity's built-in components (bodies, colliders and contacts, camera, rendering,
// particles, audio, animation, GUITexture): there is no renderer, physics or sound here, so each
// keeps what it was asked, for the host to show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionZ = 8,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		public bool freezeRotation;

		public void AddForce (float x, float y, float z) { velocity += new Vector3 (x, y, z) / mass * Time.deltaTime; }

		public void AddRelativeForce (Vector3 force)
		{
			Vector3 f = transform.rotation * force;
			AddForce (f.x, f.y, f.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce (Vector2 force)
		{
			velocity = new Vector2 (velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>
	/// Moves its object on Move; grounded after a contact from below until it moves up, and the
	/// floor it stands on stops it going down.
	/// </summary>
	public class CharacterController : Collider
	{
		public bool isGrounded;

		public void Move (Vector3 motion)
		{
			if (motion.y > 0)
				isGrounded = false;
			else if (isGrounded)
				motion.y = 0;
			transform.position += motion;
		}
	}

	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly Vector3 relativeVelocity;

		public Collision (GameObject other, Vector3 relativeVelocity)
		{
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
		}

		public Transform transform { get { return gameObject.transform; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public readonly GameObject gameObject;
		public readonly Vector2 relativeVelocity;
		/// <summary>One contact halfway between the two objects, its normal pointing at this one.</summary>
		public readonly ContactPoint2D[] contacts;

		public Collision2D (GameObject self, GameObject other, Vector3 relativeVelocity)
		{
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
			Vector3 a = self.transform.position, b = other.transform.position;
			contacts = new[] { new ContactPoint2D { point = (a + b) / 2, normal = (a - b).normalized } };
		}

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Camera : Behaviour
	{
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;

		/// <summary>The enabled cameras of active objects, in scene order.</summary>
		public static Camera[] allCameras {
			get { return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).Where (c => c && c.enabled).ToArray (); }
		}

		public void ResetProjectionMatrix () { projectionMatrix = Matrix4x4.identity; }

		public void ResetWorldToCameraMatrix () { }
	}

	public static class GL
	{
		public static bool revertBackfacing;

		public static void SetRevertBackfacing (bool revert) { revertBackfacing = revert; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public class Texture : Object
	{
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material () };
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		public int emitted;

		public void Emit (int count) { emitted += count; }
	}

	public class ParticleSystem : Component
	{
		public int plays;

		public void Play () { plays++; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clips played at a point, by name, in order; the host empties it as it shows them.</summary>
		public static readonly List<string> clipsPlayed = new List<string> ();
		public float volume = 1;
		public int plays;

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			clipsPlayed.Add (clip ? clip.name : "(none)");
		}

		public void Play () { plays++; }
	}

	public enum WrapMode
	{
		Default = 0,
		Loop = 2,
		PingPong = 4
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState> ();
		public WrapMode wrapMode;
		public string playing;
		public int plays;

		public AnimationState this [string name] { get { return clips.GetValueOrDefault (name); } }

		/// <summary>Plays the first clip.</summary>
		public void Play () { Play (clips.Keys.FirstOrDefault ()); }

		public void Play (string name)
		{
			playing = name;
			plays++;
		}
	}
}
