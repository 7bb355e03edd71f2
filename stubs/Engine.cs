// Stand-in for the Unity engine's player loop, for the host (example/) that plays Unity's part:
// it registers scenes built in code, loads them and runs frames of 0.02 s with the keys held. A
// frame may skip the fixed step, as Unity's do when they come faster than the physics rate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static List<(MonoBehaviour owner, string method, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
		static (string name, AsyncOperation operation)? pending;

		class Routine { public MonoBehaviour owner; public IEnumerator routine; public Func<bool> ready; }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys the old scene's objects, builds the new one, runs its Awakes, then raises sceneLoaded.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			scenes[name]();
			Each(b => Awake(b));
			SceneManager.Loaded(name);
		}

		public static void Frame(IEnumerable<KeyCode> held, bool fixedStep = true)
		{
			Input.Next(held);
			frame++;
			Each(b => Awake(b));
			Each(b => { if (b.enabled && !b.started) { b.started = true; if (b.Call("Start") is IEnumerator e) b.StartCoroutine(e); } });
			if (fixedStep) Each(b => { if (b.enabled && b.started) b.Call("FixedUpdate"); });
			Each(b => { if (b.enabled && b.started) b.Call("Update"); });
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.ready()) { routines.Remove(r); Run(r.owner, r.routine); }
			}
			foreach (var i in invokes.Where(i => i.frame <= frame).ToArray())
			{
				invokes.Remove(i);
				if (!i.owner.gameObject.destroyed) i.owner.Call(i.method);
			}
			if (pending is var (scene, operation))
			{
				pending = null;
				LoadScene(scene);
				operation.progress = 1f;
				operation.isDone = true;
			}
		}

		internal static IEnumerable<T> Components<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		static void Each(Action<MonoBehaviour> step)
		{
			foreach (MonoBehaviour b in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
				if (b.gameObject.activeInHierarchy) step(b);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			b.Call("Awake");
		}

		/// <summary>Steps a coroutine to its next yield; it waits a frame, some seconds or a scene load.</summary>
		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy || !routine.MoveNext()) return;
			int start = frame;
			Func<bool> ready = () => frame > start;
			if (routine.Current is WaitForSeconds wait)
			{
				int due = start + Math.Max(1, (int)Math.Round(wait.seconds / Time.deltaTime));
				ready = () => frame >= due;
			}
			else if (routine.Current is AsyncOperation operation)
				ready = () => operation.isDone;
			routines.Add(new Routine { owner = owner, routine = routine, ready = ready });
		}

		internal static void Stop(IEnumerator routine) { routines.RemoveAll(r => r.routine == routine); }

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add((owner, method, frame + (int)Math.Round(time / Time.deltaTime)));
		}

		internal static AsyncOperation LoadAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			pending = (name, operation);
			return operation;
		}
	}
}
