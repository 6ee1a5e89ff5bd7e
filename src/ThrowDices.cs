/*
 * Rolls two dice. Each enable replaces the previous copies with fresh ones made from the d1 and d2
 * templates. A tap moves the copies onto the templates' parent and pose, hides the templates,
 * re-arms the landing sound, vibrates if enabled, and gives each copy a random impulse and torque
 * through RandomRoll. stopPhysics turns gravity off on the copies.
 */
using UnityEngine;

public class ThrowDices : MonoBehaviour {
    public GameObject d1;
    public GameObject d2;
    protected GameObject d1Aux;
    protected GameObject d2Aux;
    public GameObject panel;
    public PlaySFX soundTrigger;

    /// <summary>
    /// Makes new copies every time it is enabled, in place of the old ones.
    /// </summary>
    void OnEnable() {
        // The result panel is hidden as the dice are replaced.
        panel.SetActive(false);
        // Removes the copies from the previous enable; on the first enable these fields are still
        // null.
        Destroy(d1Aux);
        Destroy(d2Aux);
        d1Aux = Instantiate(d1);
        d2Aux = Instantiate(d2);
        // reset hides the templates, so copies made after it are switched on here.
        d1Aux.SetActive(true);
        d2Aux.SetActive(true);
    }
    

    void Update() {

    }

    void OnMouseUp() {
        Debug.Log("Dice clicked!");
        // Clears PlaySFX's count so a playOnce sound can play again for this roll.
        soundTrigger.reset();
        // The copies are created without a parent; this call moves them under the templates'
        // parent and onto the templates' pose before every roll.
        reset();
        if (SaveData.Instance.data.isVibrateOn)
        {
            Handheld.Vibrate();
        }
        // rollDice turns gravity back on before pushing, so a roll still works after stopPhysics.
        d1Aux.GetComponent<RandomRoll>().rollDice();
        d2Aux.GetComponent<RandomRoll>().rollDice();
    }

    public void goBack() {
        panel.SetActive(false);
    }

    public void startPhysics() {

    }

    public void stopPhysics()
    {
        d1Aux.GetComponent<Rigidbody>().useGravity = false;
        d2Aux.GetComponent<Rigidbody>().useGravity = false;
    }

    public void reset() {
        // Only d1Aux is checked, because OnEnable creates both copies together.
        if(d1Aux != null)
        {
            d1Aux.transform.parent = d1.transform.parent;
            d2Aux.transform.parent = d2.transform.parent;
            d1Aux.transform.position = d1.transform.position;
            d1Aux.transform.rotation = d1.transform.rotation;
            d1Aux.transform.localScale = d1.transform.localScale;
            d2Aux.transform.position = d2.transform.position;
            d2Aux.transform.rotation = d2.transform.rotation;
            d2Aux.transform.localScale = d2.transform.localScale;
            // Hiding the templates leaves only the copies visible.
            d1.SetActive(false);
            d2.SetActive(false);
        }
    }
}
