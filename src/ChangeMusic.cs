/*
 * Switches the attached AudioSource to the menu clip and restarts it whenever scene index 0 loads;
 * other scene loads leave playback unchanged.
 */
using UnityEngine;

public class ChangeMusic : MonoBehaviour {

    public AudioClip menuMusic;
    public AudioClip factoryMusic;
    AudioSource source;

    void Awake () {
        source = GetComponent<AudioSource>();
    }
    void OnLevelWasLoaded (int level) {
        if (level == 0) {
            source.clip = menuMusic;
            source.Play ();
        }
    }
}
