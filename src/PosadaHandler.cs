/*
 * Base handler for a scanned item. A tap, accepted only while the pre-scan panel is hidden, stops
 * other sounds, plays this item's cassette and runs DoAction. The base DoAction plays a sound,
 * vibrates if saved settings allow, shows a random message in a panel and has the
 * ScannerController hide the AR camera; GoBack reverses both. Subclasses override DoAction to
 * replace this reaction.
 */
using UnityEngine;
using UnityEngine.UI;

public class PosadaHandler : MonoBehaviour {
    public GameObject panel;
    public ScannerController controller;
    /// <summary>
    /// Taken from the controller's object in Start; it is null when that object has no
    /// MiniSoundManager, a case OnMouseUp checks.
    /// </summary>
    protected MiniSoundManager miniSoundManager;
    protected GameObject preScanPanel;
    /// <summary>
    /// Lets subclasses assign the panel during their own setup.
    /// </summary>
    public GameObject PreScanPanel
    {
        get { return preScanPanel; }
        set { preScanPanel = value; }
    }
    Cassette cassette;
    /// <summary>
    /// Candidate messages; DoAction picks one at random each time. Values set in the inspector
    /// override these defaults.
    /// </summary>
    public string[] txts= { "Pierdes un turno.", "Pierdes dos turnos.", "Pierdes tres turnos." };
    public Text msg;
    protected AudioSource sfx;
    
    void Start()
    {
        preScanPanel = GameObject.FindGameObjectWithTag("PreScanPanel");
        miniSoundManager = controller.GetComponent<MiniSoundManager>();
        cassette = GetComponent<Cassette>();
    }
    /// <summary>
    /// Runs on every enable, and before Start on the first one, so the panel starts hidden each
    /// time the object becomes active.
    /// </summary>
    void OnEnable() 
    {
        sfx = GetComponent<AudioSource>();
        panel.SetActive(false);
    }
    void OnMouseUp() {
        // Taps do nothing while the pre-scan panel is showing, or when no object carried that tag
        // at Start.
        if(preScanPanel != null && !preScanPanel.active)
        {
            if (miniSoundManager != null) {
                miniSoundManager.StopAllSounds();
            }
            // The cassette starts after all other sounds are stopped, so it plays alone.
            controller.GetComponent<MiniSoundManager>().PlayCassette(this.gameObject);
            DoAction();
        }
        
    }
    public float time = 3f;
    public bool openOnTimer;
    public virtual void DoAction() {
        if (sfx != null)
        {
            sfx.Play();
        }

        // The saved setting is read at call time, so a change made in settings applies
        // immediately.
        if (SaveData.Instance.data.isVibrateOn)
        {
            Handheld.Vibrate();
        }
      
        // An empty list leaves the previous message text as it was.
        if (txts.Length > 0) {
            // Range over ints excludes the top, so the index stays inside txts.
            int i = Random.Range(0, txts.Length);
            msg.text = txts[i];
        }
        

        panel.SetActive(true);
        // Hides the AR camera while the panel is up; GoBack calls ExitPanel, which turns it back
        // on and returns to the pre-scan panel.
        controller.EnterPanel();
    }

    public void GoBack() {
        panel.SetActive(false);
        controller.ExitPanel();
    }
}
