/*
 * Maps each Events value to a UnityEvent so that code can subscribe and publish without holding
 * references to each other. The static instance property finds the EventManager in the scene on
 * first use and creates its dictionary. StartListening creates a key's entry on its first
 * subscription. TriggerEvent invokes every listener currently on that key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour {
	private Dictionary <Events, UnityEvent> eventDictionary;

	private static EventManager eventManager;

	public static EventManager instance
	{
		get
		{
			// Unity's overloaded truth test treats a destroyed EventManager as missing, so the
			// scene is searched again.
			if (!eventManager)
			{
				eventManager = FindObjectOfType (typeof (EventManager)) as EventManager;

				if (!eventManager)
				{
					Debug.LogError ("There needs to be one active EventManger script on a GameObject in your scene.");
				}
				else
				{
					eventManager.Init ();
				}
			}

			return eventManager;
		}
	}

	void Init ()
	{
		if (eventDictionary == null)
		{
			eventDictionary = new Dictionary<Events, UnityEvent>();
		}
	}

	public static void StartListening (Events eventName, UnityAction listener)
	{
		UnityEvent thisEvent = null;

		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
		{
			thisEvent.AddListener (listener);
		}
		else
		{
			thisEvent = new UnityEvent ();
			thisEvent.AddListener (listener);
			instance.eventDictionary.Add (eventName, thisEvent);
		}
	}

	public static void StopListening (Events eventName, UnityAction listener)
	{
		// Tests the cached field rather than instance, so unsubscribing after the manager is gone
		// returns early instead of starting a new search.
		if (eventManager == null) return;

		UnityEvent thisEvent = null;

		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
		{
			thisEvent.RemoveListener (listener);
		}
	}

	public static void TriggerEvent (Events eventName)
	{
		Debug.Log (eventName);
		UnityEvent thisEvent = null;
		// An event with no subscribers does nothing beyond the log line above.
		if (instance != null && instance.eventDictionary.TryGetValue (eventName, out thisEvent))
		{
			thisEvent.Invoke ();
		}
	}
}
