// Stand-in for Unity's GameObject and component model: objects with a name, tag, transform and
// components, active only while they and their parents are, found by name or tag while active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Calls the named method, with the value if it takes one, on every behaviour here.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Call(methodName, value);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }

		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Positions add up along the parents; rotation and parents' scale are not modelled.</summary>
	public class Transform : Component
	{
		internal Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform parent)
		{
			Vector3 keep = position;
			this.parent = parent;
			position = keep;
		}

		public Transform Find(string name)
		{
			return Engine.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }

		public void StartCoroutine(string methodName, object value) { StartCoroutine((IEnumerator)Call(methodName, value)); }

		public void StopCoroutine(IEnumerator routine) { Engine.Stop(routine); }

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

		/// <summary>Calls a method of this behaviour by name, private ones included, if it has one.</summary>
		internal object Call(string methodName, object value = null)
		{
			(Type, string) key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
