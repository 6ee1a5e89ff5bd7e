/*
 * Plays a sound on trigger entry; with playOnce set, only the first entry plays until reset clears
 * the count.
 */
using UnityEngine;

public class PlaySFX : MonoBehaviour {
    public AudioSource sfx;
    public bool playOnce;
    public int collisionEnteredCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void OnTriggerEnter()
    {
        Debug.Log("Collision enter triggered");

        // With playOnce, only the call that finds the count at 0 plays: at count 0 it plays, at 1,
        // 2 and later it stays silent. Without playOnce every call plays.
        if ((playOnce && collisionEnteredCount == 0) || !playOnce)
        {
            sfx.Play();
        }
        // Every entry is counted, whether or not it played.
        collisionEnteredCount++;
    }


    public void reset()
    {
        collisionEnteredCount = 0;
    }
}
