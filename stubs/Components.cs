// Stand-in for the Unity engine's components: GUITexture and GUIText with their screen rectangles
// and HitTest (geometry only, as in Unity), box colliders with Physics.Raycast and trigger
// enter/exit, Rigidbody, and plain holders where the engine would render, play or emit (cameras,
// materials, lights, renderers, audio, particles).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal }

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		public FontStyle fontStyle;
		public Material material = new Material();

		// The text's rough extent: half the font size a character, the font size a line.
		public override Rect GetScreenRect()
		{
			int size = fontSize > 0 ? fontSize : 16;
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			float w = longest * size * 0.5f, h = lines.Length * size;
			Vector3 p = transform.position;
			float x = p.x * Screen.width + pixelOffset.x, y = p.y * Screen.height + pixelOffset.y;
			int column = (int)anchor % 3, row = (int)anchor / 3;
			return new Rect(x - w * column / 2f, y - h * (2 - row) / 2f, w, h);
		}

		internal override Component CloneComponent()
		{
			GUIText copy = (GUIText)base.CloneComponent();
			copy.material = new Material { name = material.name, color = material.color };
			return copy;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public enum CameraClearFlags { Skybox = 1, Depth = 3 }

	public sealed class Camera : Behaviour { public CameraClearFlags clearFlags = CameraClearFlags.Skybox; }
	public sealed class Skybox : Behaviour { public Material material; }
	public sealed class Light : Behaviour { }
	public sealed class LensFlare : Behaviour { }
	public sealed class AudioListener : Behaviour { public static bool pause; }

	public class Renderer : Component
	{
		public bool enabled = true;
		// Host API: the renderer's world-space box, set by the scene.
		public Bounds bounds;
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class AudioClip : Object { }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1, pan, panLevel = 1, dopplerLevel = 1;
		public bool playOnAwake = true, loop;
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public AudioClip lastOneShot;

		/// <summary>
		/// Play does nothing in this stub, whereas Unity starts playing the clip. PlayOneShot only
		/// records its clip in lastOneShot, a field Unity's AudioSource lacks, and it ignores
		/// volumeScale.
		/// </summary>
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public sealed class ParticleEmitter : Component { public Vector3 localVelocity; }
	public sealed class ParticleSystem : Component { }
	public sealed class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
		public Vector3 force;
	}

	public enum RigidbodyInterpolation { None }
	public sealed class Rigidbody : Component { public RigidbodyInterpolation interpolation; }

	// A box: its bounds are centred on its transform's position, axis-aligned, of the given size.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Every collider here is a box of the given size around the transform's position, and its
		/// rotation and scale are ignored. Unity's Collider.bounds follow the collider's shape and
		/// its transform.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static readonly HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();

		internal static void Reset() { inside.Clear(); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (!(c is Collider col) || !col.enabled || col.isTrigger) continue;
					float t;
					if (Enter(col.bounds, origin, d, out t) && t <= maxDistance && t < best)
					{
						best = t;
						hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = col };
					}
				}
			}
			return hitInfo.collider != null;
		}

		// Slab test; a ray that starts inside the box does not hit it, as in Unity.
		static bool Enter(Bounds b, Vector3 o, Vector3 d, out float t)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0;
		}

		// After a fixed step: a rigidbody's position entering or leaving a trigger's box.
		internal static void CheckTriggers(List<GameObject> objects)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Collider> triggers = new List<Collider>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Rigidbody rb) bodies.Add(rb);
					else if (c is Collider col && col.enabled && col.isTrigger) triggers.Add(col);
			}
			inside.RemoveWhere(p => !bodies.Contains(p.Item1) || !triggers.Contains(p.Item2));
			foreach (Rigidbody rb in bodies)
				foreach (Collider trigger in triggers)
				{
					Bounds b = trigger.bounds;
					Vector3 p = rb.transform.position;
					bool now = p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && p.z >= b.min.z && p.z <= b.max.z;
					if (now == inside.Contains((rb, trigger)) || !rb.gameObject.activeInHierarchy) continue;
					if (now) inside.Add((rb, trigger)); else inside.Remove((rb, trigger));
					// The message goes only to the rigidbody's object, and it depends only on the
					// body's position point. Unity sends OnTriggerEnter and OnTriggerExit to both
					// objects and tests the body's colliders against the trigger.
					Host.Send(rb.gameObject, now ? "OnTriggerEnter" : "OnTriggerExit", trigger);
				}
		}
	}
}
