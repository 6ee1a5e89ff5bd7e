/*
 * At start, plays this object's AudioSource clip once through the AudioSource on the object tagged
 * Controller, if such an object exists.
 */
using UnityEngine;

public class PlayOnCamera : MonoBehaviour {

    GameObject Controller;
    AudioClip clip;

    void Start() {
        clip = GetComponent<AudioSource>().clip;
        OnAwake();
    }

    void OnAwake() {
        Controller = GameObject.FindGameObjectWithTag("Controller");
        if (Controller != null) {
            Controller.GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
