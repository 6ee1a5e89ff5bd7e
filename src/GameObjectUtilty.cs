/*
 * Helpers wired to UI events: they toggle single objects or an array, scale one object and load
 * scenes. InverseDesactivation and InverseAllGOFromArray flip the same activated flag, so a call
 * to one changes the state the other sets next. Start records the resize target's scale so that
 * ResetSize can restore it after ChangeSize; GameObjectTOResize must therefore be assigned before
 * Start runs.
 */
using UnityEngine;

public class GameObjectUtilty : MonoBehaviour {
    public static int showIntro = 1;
    public GameObject[] GoArray;
    public GameObject intro;
    /// <summary>
    /// Starts false, so the first toggle activates. Both Inverse methods share it.
    /// </summary>
    bool activated;


    public GameObject GameObjectTOResize;
    public int AmounToResize;
    Vector3 tempVector;
    Vector3 sizeSaved;
    void Start() {
        tempVector.x = AmounToResize;
        tempVector.y = AmounToResize;
        // Captured once; later scale changes made elsewhere are not picked up by ResetSize.
        sizeSaved = GameObjectTOResize.transform.localScale;
    }

    public void DesactivateGo(GameObject GO) {
        GO.SetActive(false);
    }

    public void ActivateGo(GameObject GO) {
        GO.SetActive(true);
    }

    /// <summary>
    /// The new state comes from the flag, not from the object: if GO is already active and the flag
    /// is false, the first call sets it active again and nothing visibly changes.
    /// </summary>
    public void InverseDesactivation(GameObject GO) {
        activated = !activated;
        GO.SetActive(activated);
    }

    public void DesactivateAllGOFromArray() {
        // A missing array and null entries are skipped without error.
        if (GoArray == null) {
            return;
        }
        for (int i = 0; i < GoArray.Length; i++) {
            if (GoArray[i] == null) {
                continue;
            }
            GoArray[i].gameObject.SetActive(false);
        }
    }

    public void ActivateAllGOFromArray() {
        if (GoArray == null) {
            return;
        }
        for (int i = 0; i < GoArray.Length; i++) {
            if (GoArray[i] == null) {
                continue;
            }
            GoArray[i].gameObject.SetActive(true);
        }
    }



    public void InverseAllGOFromArray() {
        activated = !activated;
        // Every entry gets the same flag value, so entries whose states differed end up uniform.
        for (int i = 0; i < GoArray.Length; i++) {
            GoArray[i].gameObject.SetActive(activated);
        }
    }

    /// <summary>
    /// Builds the scale from zero, so an amount of 2 gives (2, 2, 0) and the z scale becomes 0
    /// whatever it was before.
    /// </summary>
    public void ChangeSize(int amount) {
        tempVector = Vector3.zero;
        tempVector.x = amount;
        tempVector.y = amount;
        GameObjectTOResize.transform.localScale = tempVector;

    }
    /// <summary>
    /// Restores the scale the object had at Start, before any ChangeSize.
    /// </summary>
    public void ResetSize() {
        GameObjectTOResize.transform.localScale = sizeSaved;
    }

    /// <summary>
    /// Loads by scene name; the scene must be listed in the build settings.
    /// </summary>
    public void ChangeLevel(string level) {
        Application.LoadLevel(level);
    }

    public void DesactivateGOWichContainsThisScript() {
        this.gameObject.SetActive(false);
    }
}
