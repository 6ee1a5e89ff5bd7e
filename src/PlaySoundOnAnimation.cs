using UnityEngine;

/// <summary>
/// Plays the attached clip on a repeating timer while the object is focused, and stops it when
/// focus is lost.
/// </summary>
public class PlaySoundOnAnimation : MonoBehaviour {
    AudioSource Audio;
    public float time;
    public float timeToRePlay;
    Animator animator;
    public bool focused;
    public bool playAtTheStart;
    void Awake() {
        Audio = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
    }

    void OnEnable() {
    }

    public void PlayAnimSoun() {
        Audio.PlayOneShot(Audio.clip);
    }

    /// <summary>
    /// Does nothing unless focused is set and the source is idle; a second call restarts the repeat
    /// timer instead of stacking another.
    /// </summary>
    public void FocusedPlay() {
        if (focused && !Audio.isPlaying) {
            if (playAtTheStart) {
                Audio.PlayOneShot(Audio.clip);
            }
            // First repeat comes after time seconds, then every timeToRePlay seconds, until
            // UnfocusedStop cancels it.
            CancelInvoke("PlayAnimSoun");
            InvokeRepeating("PlayAnimSoun", time, timeToRePlay);
        }
    }

    /// <summary>
    /// Clears focused, so FocusedPlay stays inert until something sets it again.
    /// </summary>
    public void UnfocusedStop() {
        focused = false;
        Audio.Stop();
        CancelInvoke("PlayAnimSoun");
    }




}
