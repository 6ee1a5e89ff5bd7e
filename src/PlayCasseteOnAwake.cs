/*
 * On wake, finds a MiniSoundManager in the scene and has it play this object's Cassette.
 */
using UnityEngine;

[RequireComponent (typeof (Cassette))]
public class PlayCasseteOnAwake : MonoBehaviour {
    MiniSoundManager mini;
	// Use this for initialization
	void Awake () {
        mini = FindObjectOfType<MiniSoundManager>();
        mini.PlayCassette(gameObject);
	}
	
}
