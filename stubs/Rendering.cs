// Stand-in of the engine (UnityEngine): plain renderers, materials, cameras, animations and
// particles; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Reading material gives back the very object that was assigned, whereas Unity hands each
		/// renderer its own copy, named with an "(Instance)" suffix.
		/// </summary>
		Material assigned;
		/// <summary>The material assigned, or a new blank one on first read.</summary>
		public Material material { get => assigned ??= new Material { name = "Default" }; set => assigned = value; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool isOrthoGraphic;
		public float orthographicSize = 5;
		const float nearClipPlane = 0.3f;
		public float aspect => Screen.width / (float)Screen.height;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.Components<Camera>().Find(c => c.enabled && c.tag == "MainCamera");

		Vector3 Local(Vector3 screen, float depth)
		{
			float x = 2 * screen.x / Screen.width - 1, y = 2 * screen.y / Screen.height - 1;
			if (isOrthoGraphic) return new Vector3(x * orthographicSize * aspect, y * orthographicSize, depth);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(x * h * aspect * depth, y * h * depth, depth);
		}

		/// <summary>The ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = Local(position, 1);
			// An orthographic ray starts in the camera's own plane here, whereas Unity starts it
			// on the near clip plane, as it does for a perspective ray.
			return isOrthoGraphic
				? new Ray(transform.position + transform.rotation * new Vector3(p.x, p.y, 0), transform.forward)
				: new Ray(transform.position + transform.rotation * (p * nearClipPlane), transform.rotation * p);
		}

		/// <summary>The world point at the screen position, position.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position, position.z);
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1;
		public float length;
		internal bool playing;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string defaultClip;

		/// <summary>The host gives the object a clip of that length; the first is the default.</summary>
		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { length = length };
			defaultClip ??= name;
		}

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public bool isPlaying => enabled && states.Values.Any(s => s.playing);

		public bool Play() => defaultClip != null && Play(defaultClip);
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in states.Values) other.playing = false;
			s.time = 0;
			s.playing = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values)
				if (s.playing)
				{
					s.time += dt * s.speed;
					if (s.time >= s.length) { s.playing = false; s.time = 0; }
				}
		}

		internal override void Cloned()
		{
			var copy = new Dictionary<string, AnimationState>();
			foreach (var pair in states) copy[pair.Key] = new AnimationState { length = pair.Value.length, speed = pair.Value.speed };
			states = copy;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission, maxEmission;
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
	}
}
