/*
 * Toggles mute on the current bird's AudioSource and on this object's own background music
 * AudioSource.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour {

    public void muteChirping()
    {
        GameObject curBird = DataController.instance.inGameData.bird;
        AudioSource audio = curBird.GetComponent<AudioSource>();
        audio.mute = !audio.mute;
    }

    public void muteBGM()
    {
        AudioSource bgm = GetComponent<AudioSource> ();
        bgm.mute = !bgm.mute;
    }
}
