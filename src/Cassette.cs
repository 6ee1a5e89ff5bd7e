/*
 * Holds the clip that MiniSoundManager plays once or loops for its object.
 */
using UnityEngine;

public class Cassette : MonoBehaviour {

	public AudioClip sound ;
}
