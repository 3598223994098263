// Stand-in for Unity's built-in components (renderers, audio, animator, camera, 2D physics) and for
// Input: a small own replacement, no Unity here; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder;
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = sprite == null ? Vector3.zero : sprite.bounds.size;
				// Centred on the transform's position, ignoring rotation and the sprite's pivot,
				// unlike Unity, whose bounds enclose the sprite as drawn.
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };
		/// <summary>
		/// An index past the end grows the list here, unlike Unity, where the index must be below
		/// positionCount.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { while (points.Count <= index) points.Add(Vector3.zero); points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1f;
		bool playing;
		float startedAt;
		public bool isPlaying
		{
			get { return playing && enabled && clip != null && (loop || Time.time - startedAt < clip.length); }
		}
		public void Play()
		{
			if (!isActiveAndEnabled) return;
			playing = true;
			startedAt = Time.time;
		}
		public void Stop() { playing = false; }
		/// <summary>
		/// Same as Stop here, while Unity keeps the playback position so that UnPause can resume.
		/// </summary>
		public void Pause() { playing = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Every camera is treated as orthographic and p.z comes back unchanged, unlike Unity,
			// where z is a distance in front of the camera.
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}
	}

	public class Rigidbody2D : Component
	{
		/// <summary>0 by default here: the bodies in this game's scenes float until a script turns gravity on.</summary>
		public float gravityScale;
		public Vector2 velocity;
		/// <summary>
		/// Mass is taken as 1 and the velocity changes at once, while Unity divides the force by
		/// the body's mass.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
	}

	public class Collider2D : Behaviour
	{
		/// <summary>The trigger test treats every collider as a circle of this radius.</summary>
		public float radius = 0.5f;
	}
	public class CircleCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public class FixedJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
	}

	static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>One physics step: joints, gravity, then trigger enters between overlapping circles.</summary>
		internal static void Step(float dt)
		{
			List<GameObject> live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
			foreach (GameObject g in live)
			{
				FixedJoint2D j = g.GetComponent<FixedJoint2D>();
				if (j != null && j.enabled && j.connectedBody != null)
				{
					Transform body = j.connectedBody.transform;
					g.transform.position = body.position + body.rotation * (Vector3)j.connectedAnchor;
				}
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if (rb != null && (rb.gravityScale != 0 || rb.velocity != Vector2.zero))
				{
					rb.velocity += new Vector2(0, -9.81f * rb.gravityScale * dt);
					g.transform.position += (Vector3)(rb.velocity * dt);
				}
			}
			List<Collider2D> colliders = live.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
			var circles = colliders.ToDictionary(c => c, c => (c.transform.position, Radius(c)));
			touching.RemoveWhere(p => !circles.ContainsKey(p.Item1) || !circles.ContainsKey(p.Item2) || !Overlap(circles[p.Item1], circles[p.Item2]));
			for (int i = 0; i < colliders.Count; i++)
				for (int k = i + 1; k < colliders.Count; k++)
				{
					Collider2D a = colliders[i], b = colliders[k];
					// Only OnTriggerEnter2D is sent, once per pair until they part, and nothing
					// collides solidly, while Unity also sends OnTriggerStay2D and
					// OnTriggerExit2D.
					if (!a.enabled || !b.enabled || touching.Contains((a, b)) || !Overlap(circles[a], circles[b]) || Related(a.transform, b.transform)) continue;
					touching.Add((a, b));
					Send(a, b);
					Send(b, a);
				}
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		static float Radius(Collider2D c)
		{
			Vector3 s = c.transform.lossyScale;
			return c.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
		}

		static bool Overlap((Vector3 center, float radius) a, (Vector3 center, float radius) b)
		{
			Vector3 d = a.center - b.center;
			d.z = 0;
			return d.magnitude <= a.radius + b.radius;
		}

		static void Send(Collider2D to, Collider2D other)
		{
			if (to.destroyed || other.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (mb.enabled) Engine.Call(mb, "OnTriggerEnter2D", other);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host side: a key pressed for the next frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }
		/// <summary>Host side: a finger put down or moved to a screen point, or lifted.</summary>
		public static void SetTouch(Vector2 position)
		{
			TouchPhase phase = touches.Count == 0 ? TouchPhase.Began : TouchPhase.Moved;
			touches.Clear();
			touches.Add(new Touch { position = position, phase = phase });
		}
		public static void ReleaseTouch()
		{
			if (touches.Count == 0) return;
			Touch t = touches[0];
			t.phase = TouchPhase.Ended;
			touches[0] = t;
		}
		internal static void EndFrame()
		{
			down.Clear();
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended) { touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
		}
		internal static void Clear() { down.Clear(); touches.Clear(); acceleration = Vector3.zero; }
	}
}
