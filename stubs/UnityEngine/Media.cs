// Stand-in for the Unity engine (UnityEngine), not the engine itself: nothing is drawn or heard. Renderers,
// textures, sprites, GUI textures, audio and the camera keep their state so the host can read what the game
// put on screen and what it played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture.name }; }
	}

	/// <summary>A screen-space button image; HitTest is a point inside pixelInset moved by the position (fractions of the view) times the screen size.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition - new Vector3(transform.position.x * Screen.width, transform.position.y * Screen.height, 0)); }
	}

	public class AudioClip : Object { }

	/// <summary>Keeps every clip it played, in order, for the host to read.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized] public readonly List<AudioClip> Played = new List<AudioClip>();
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			Played.Add(clip);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Played.Add(clip); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 384;
		public float aspect = 4f / 3f;
	}
}
