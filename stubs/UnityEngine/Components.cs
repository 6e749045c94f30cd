// Stand-in for the Unity engine: plain components that keep state only (Sprite, Material,
// SpriteRenderer, Animator, AudioClip, AudioSource, ParticleSystem) and the 2D colliders with
// Physics2D.OverlapPoint, which also picks the object that gets OnMouseOver. Nothing is drawn or
// heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank placeholder image: only its name.</summary>
	public partial class Sprite : Object
	{
	}

	public partial class Material : Object
	{
		public Color color = Color.white;

		public Material () {
		}
		public Material (Material source) {
			name = source.name;
			color = source.color;
		}
	}

	public partial class Renderer : Component
	{
		static readonly Material defaultMaterial = new Material { name = "Sprites-Default" };
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material material = defaultMaterial;
		public int sortingOrder;
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;
	}

	public partial struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName (string tname) { return stateName == tname; }
	}

	/// <summary>Keeps the state it was last told to play.</summary>
	public partial class Animator : Behaviour
	{
		string state = string.Empty;
		public void CrossFade (string stateName, float transitionDuration) { state = stateName; }
		public void Play (string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			return new AnimatorStateInfo { stateName = state };
		}
	}

	/// <summary>A blank placeholder clip of a given length in seconds.</summary>
	public partial class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>No sound device: Play marks the clip as playing until its length has passed in game time.</summary>
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		// 0 plays on the screen, 1 from its place in the world; nothing is heard, so it is only kept.
		public float spatialBlend { get; set; }
		bool playing;
		float startTime;

		public bool isPlaying {
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}
		public void Play () {
			playing = true;
			startTime = Time.time;
		}
		public void Stop () {
			playing = false;
		}
		public void PlayOneShot (AudioClip tclip) {
			clip = tclip;
			Play();
		}
	}

	/// <summary>Nothing is emitted: a burst is alive for duration seconds of game time after Play.</summary>
	public partial class ParticleSystem : Component
	{
		public float duration = 1f;
		bool playing;
		bool paused;
		float startTime;

		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }
		public void Play () {
			if (!playing) {
				startTime = Time.time;
			}
			playing = true;
			paused = false;
		}
		public void Pause () {
			if (playing) {
				paused = true;
			}
		}
		public void Stop () {
			playing = false;
			paused = false;
		}
		public bool IsAlive () {
			return playing && (paused || Time.time - startTime < duration);
		}
	}

	public partial class Collider2D : Behaviour
	{
		public Vector2 offset;
		public virtual bool OverlapPoint (Vector2 point) { return false; }
		internal Vector2 Centre { get { return (Vector2)transform.position + offset; } }
	}

	public partial class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public override bool OverlapPoint (Vector2 point) {
			return Vector2.Distance(point, Centre) <= radius;
		}
	}

	/// <summary>One closed path of points, local to the transform.</summary>
	public partial class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		public override bool OverlapPoint (Vector2 point) {
			Vector2 p = point - Centre;
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++) {
				if ((points[i].y > p.y) != (points[j].y > p.y)
				    && p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x) {
					inside = !inside;
				}
			}
			return inside;
		}
	}

	public static partial class Physics2D
	{
		/// <summary>The enabled collider on an active scene object that holds the point; the nearest centre wins.</summary>
		public static Collider2D OverlapPoint (Vector2 point) {
			Collider2D best = null;
			float bestDist = float.MaxValue;
			foreach (Collider2D c in Engine.colliders) {
				if (c.destroyed || c.destroyPending || !c.enabled || !c.gameObject.InScene || !c.gameObject.activeInHierarchy
				    || c.gameObject.destroyPending || !c.OverlapPoint(point)) {
					continue;
				}
				float dist = Vector2.Distance(point, c.Centre);
				if (dist < bestDist) {
					bestDist = dist;
					best = c;
				}
			}
			return best;
		}
	}
}
