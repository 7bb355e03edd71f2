// Stand-in for Unity's Time, Application, scene loading, coroutine waits, Debug, settings and
// PlayerPrefs, the last kept in a file in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s here, unlike Unity, where deltaTime is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * 0.02f; } }
	}

	public static class Application
	{
		/// <summary>The scene loads at the end of this frame.</summary>
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadAsync(name); }
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
	}

	public class HideInInspector : Attribute { }

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in a text file of key=value lines in the working directory, unlike Unity, which
		/// keeps PlayerPrefs in a platform-specific store.
		/// </summary>
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			if (!File.Exists(file)) return new Dictionary<string, int>();
			return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static int GetInt(string key) { return Read().TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() { File.Delete(file); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
	}
}
