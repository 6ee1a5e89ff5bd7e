/*
 * Routes the Escape and Backspace keys to the most recently registered back-key listener.
 * Listeners are kept on a stack: register pushes, and unRegister pops the top or removes a given
 * listener, so only the top one handles a press. The instance property finds or creates the
 * manager and makes sure its stack exists before anything registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyInputManager : MonoBehaviour {
	public static KeyInputManager Instance;

	public void Awake(){
		// The first manager to wake sets Instance and builds its stack, while duplicates destroy
		// their GameObject.
		if (Instance == null) {
			Instance = this;
			Init ();//Ensure that the stack is initialized
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	private Stack<IBackKeyListeners> listeners;

	public static KeyInputManager instance {
		get {
			if (Instance == null) {
				Instance = FindObjectOfType (typeof(KeyInputManager)) as KeyInputManager;
				if (Instance == null) {
					Debug.LogWarning ("There needs to be one active KeyInputManager script on a GameObject in your scene.");
					// If no manager is in the scene, one is created on a new GameObject so callers
					// get a usable instance.
					Instance = new GameObject ("KeyInputManager").AddComponent<KeyInputManager> ();
					Instance.Init ();
				} else {
					Instance.Init ();
				}
			}

			return Instance;
		}
	}

	void Init (){
		if (listeners == null) {
			listeners = new Stack<IBackKeyListeners>();
			Debug.Log ("KeyInputManager Initialized");
		}
	}

	public void register(IBackKeyListeners obj){
		Debug.Log ("Register a new object "+ obj);
		listeners.Push (obj);
	}

	/// <summary>
	/// Pops whichever listener is on top, whatever it is.
	/// </summary>
	public void unRegister (){
		if (listeners.Count > 0) {
			IBackKeyListeners obj = listeners.Pop ();
			Debug.Log ("Unregister a object " + obj);
		} else {
			Debug.LogWarning ("No More items in the keyinputmanager for unregister!!");
		}
	}

	/// <summary>
	/// Removes obj from any depth. Items above it move to temp, obj is popped, and temp is pushed
	/// back, which keeps the order of the rest. For example, with A,B,C and C on top, removing B
	/// moves C out, pops B and restores C, leaving A,C.
	/// </summary>
	public void unRegister(IBackKeyListeners obj){
		if (listeners.Count > 0) {
			IBackKeyListeners target = null;
			Stack<IBackKeyListeners> temp = new Stack<IBackKeyListeners> ();
			for (int i = listeners.Count; i > 0; i--) {
				if (listeners.Peek ().Equals (obj)) {
					target = listeners.Pop ();
					for (int j = temp.Count; j > 0; j--) {
						listeners.Push (temp.Pop ());
					}
					break;
				}
				temp.Push (listeners.Pop ());
			}
			// This restores the stack when obj was not found; after a match, temp is already empty
			// here.
			while (temp.Count > 0) {
				listeners.Push (temp.Pop ());
			}
			Debug.Log ("Unregister a object " + target);
		} else {
			Debug.LogWarning ("No More items in the keyinputmanager for unregister!!");
		}
	}

	void Update(){
		// GetKeyUp fires once per release, and Unity reports the Android back button as Escape.
		if (Input.GetKeyUp (KeyCode.Escape) || Input.GetKeyUp (KeyCode.Backspace)) {
			backPressedAction ();
		}
	}

	public void backPressedAction(){
		if (listeners.Count > 0) {
			// The top listener is only notified, not popped, so it stays on top until it is
			// disabled or unregistered.
			listeners.Peek ().OnBackKeyPressed ();
			Debug.Log (listeners.Count);
		} else {
			Debug.Log ("No more items in the list!!");
		}
	}

	void OnDestroy (){
		// A duplicate destroyed in Awake never made its stack.
		if (listeners != null)
			listeners.Clear ();
	}

}
