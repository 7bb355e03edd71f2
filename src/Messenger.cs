using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// These delegate shapes cover Messenger listeners with zero to three arguments. A listener's type
/// arguments must match the broadcast's.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T,U>(T arg1,U arg2);
public delegate void Callback<T,U,V>(T arg1,U arg2,V arg3);

/// <summary>
/// Sends named messages to their listeners. The first listener of a message fixes its argument
/// types; a listener or broadcast of other types throws. A message that nobody listens to is
/// dropped. When a scene loads, every message's listeners are dropped unless it was marked
/// permanent.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	private static List<string> permanentMessages = new List<string>();

	static Messenger()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	public static void MarkAsPermanent(string eventType)
	{
		permanentMessages.Add(eventType);
	}

	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		foreach(string eventType in new List<string>(eventTable.Keys))
			if(!permanentMessages.Contains(eventType))
				eventTable.Remove(eventType);
	}

	public static void AddListener(string eventType, Callback handler)
	{
		OnListenerAdding(eventType, handler);
	}

	public static void AddListener<T>(string eventType, Callback<T> handler)
	{
		OnListenerAdding(eventType, handler);
	}

	public static void Broadcast(string eventType)
	{
		Callback callback = GetListeners<Callback>(eventType);
		if(callback != null)
			callback();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		Callback<T> callback = GetListeners<Callback<T>>(eventType);
		if(callback != null)
			callback(arg1);
	}

	static void OnListenerAdding(string eventType, Delegate handler)
	{
		Delegate listeners;
		eventTable.TryGetValue(eventType, out listeners);
		if(listeners != null && listeners.GetType() != handler.GetType())
			throw new InvalidOperationException("Messenger: a listener of type " + handler.GetType().Name + " was added to \"" + eventType + "\", whose listeners are of type " + listeners.GetType().Name);
		eventTable[eventType] = Delegate.Combine(listeners, handler);
	}

	static D GetListeners<D>(string eventType) where D : class
	{
		Delegate listeners;
		if(!eventTable.TryGetValue(eventType, out listeners))
			return null;
		D callback = listeners as D;
		if(callback == null)
			throw new InvalidOperationException("Messenger: \"" + eventType + "\" was broadcast as " + typeof(D).Name + ", but its listeners are of type " + listeners.GetType().Name);
		return callback;
	}
}
