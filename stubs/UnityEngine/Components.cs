// Stand-in for Unity's engine (UnityEngine): plain components and assets that hold their values. Nothing
// is drawn or heard; an AudioSource records the one-shots it was handed in oneShots.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	/// <summary>Adding one also adds its Renderer.</summary>
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				ps.isPlaying = true;
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first camera on an active object.</summary>
		public static Camera main
		{
			get { return FindObjectOfType(typeof(Camera)) as Camera; }
		}
	}

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			oneShots.Add(clip);
		}
	}

	public class Collider2D : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
	}
}
