/*
 * Reacts to Vuforia tracking changes on this target. When the target is detected or tracked and
 * neither the child PosadaHandler panel nor the PreScanPanel is showing, it sets the child
 * Animator's "animate" flag and runs DoSomethingOnFocus; any other status clears the flag. The
 * focus step plays the object's Cassette through the Controller's MiniSoundManager and starts a
 * PlaySoundOnAnimation when one is attached. Subclasses override the focus step, and preScanPanel
 * is protected so they can repeat the panel check.
 */
using UnityEngine;

public class FocusChecker : MonoBehaviour,Vuforia.ITrackableEventHandler {
	private Vuforia.TrackableBehaviour mTrackableBehaviour;
	private Animator controller;
	private MiniSoundManager miniSoundManager;
    /// <summary>
    /// Found by tag in Start, and FindGameObjectWithTag skips inactive objects, so the panel must
    /// be active when Start runs.
    /// </summary>
    protected GameObject preScanPanel;

	// Use this for initialization
	void Start () {
		mTrackableBehaviour = GetComponent<Vuforia.TrackableBehaviour>();
		controller = GetComponentInChildren<Animator>();
		if (mTrackableBehaviour){
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
		miniSoundManager = GameObject.FindGameObjectWithTag ("Controller").GetComponent<MiniSoundManager>();
        preScanPanel = GameObject.FindGameObjectWithTag("PreScanPanel");
	}
	
	public void OnTrackableStateChanged(Vuforia.TrackableBehaviour.Status previousStatus,Vuforia.TrackableBehaviour.Status newStatus){
		if (newStatus == Vuforia.TrackableBehaviour.Status.DETECTED ||
            newStatus == Vuforia.TrackableBehaviour.Status.TRACKED || 
            newStatus == Vuforia.TrackableBehaviour.Status.EXTENDED_TRACKED){
            if(!GetComponentInChildren<PosadaHandler>().panel.activeSelf && !preScanPanel.activeSelf)
            {
                controller.SetBool("animate", true);
                DoSomethingOnFocus();
            }
		}else{
			controller.SetBool("animate",false);
		}
	}

	public virtual void DoSomethingOnFocus(){
		miniSoundManager.PlayCassette(gameObject);
        if (GetComponent<PlaySoundOnAnimation>()){
            GetComponent<PlaySoundOnAnimation>().focused = true;
            GetComponent<PlaySoundOnAnimation>().FocusedPlay();
        }
	}

	public virtual void DoSomethingOnUnfocous(){
		// Sound keeps playing while the PosadaHandler panel is open.
		if (!GetComponentInChildren<PosadaHandler> ().panel.activeSelf) {
			miniSoundManager.StopAllSounds ();
		}
        if (GetComponent<PlaySoundOnAnimation>())
        {
            GetComponent<PlaySoundOnAnimation>().focused = true;
            GetComponent<PlaySoundOnAnimation>().UnfocusedStop();
        }
	}
}
