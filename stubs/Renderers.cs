// Stand-in for Unity's animation, sound and drawing components: nothing is drawn; sounds print a
// line; an Animator keeps the state last played and sends a trigger's animation event.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static Dictionary<int, string> names = new Dictionary<int, string>();
		/// <summary>Stand-in: the name of the state last played.</summary>
		public string state;
		/// <summary>Stand-in for the animation events of the scene: a trigger's name to the method it sends.</summary>
		public Dictionary<string, string> events = new Dictionary<string, string>();

		public static int StringToHash(string name)
		{
			int hash = name.GetHashCode();
			names[hash] = name;
			return hash;
		}

		public void Play(int stateNameHash) { state = names[stateNameHash]; }

		public void SetTrigger(string name)
		{
			if (events.TryGetValue(name, out string method))
				gameObject.SendMessage(method);
		}
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Console.WriteLine("music: play"); }
		public void Stop() { isPlaying = false; Console.WriteLine("music: stop"); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class SpriteRenderer : Behaviour { }

	public class TrailRenderer : Behaviour
	{
		public string sortingLayerName;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
