/*
 * Base class for back-key handlers: each instance joins KeyInputManager's stack while enabled and
 * leaves it when disabled.
 */
using UnityEngine;

public abstract class IBackKeyListeners: MonoBehaviour {

	void Awake(){}

	void Start ()
	{

	}

	void OnEnable(){
		KeyInputManager.instance.register (this);
	}

	public abstract void OnBackKeyPressed ();

	void OnDisable(){
		KeyInputManager.instance.unRegister (this);
	}
}
