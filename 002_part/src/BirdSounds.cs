/*
 * Plays a random chirp clip from the bird's AudioSource when a left or right side press begins,
 * from either touch or keyboard input. Two overloads of playChirpingSound match the touch and
 * keyboard event signatures, and both pick a clip before playing it.
 */
using UnityEngine;

public class BirdSounds : MonoBehaviour {
    /// <summary>
    /// Must hold at least one clip: Random.Range with ints excludes the upper bound, so indices run
    /// from 0 to Length-1, and an empty array makes the index fail.
    /// </summary>
    public AudioClip[] chirpingClips;
    AudioSource chirpingAudioSource;
    // Use this for initialization
    void Start() {
        chirpingAudioSource = GetComponent<AudioSource>();
    }

    void OnEnable(){
        MobileInput.onMobileLeftSideClickFixedUpdate += playChirpingSound;
        MobileInput.onMobileRightSideClickFixedUpdate += playChirpingSound;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate += playChirpingSound;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate += playChirpingSound;
    }
    void OnDisable(){
        MobileInput.onMobileLeftSideClickFixedUpdate -= playChirpingSound;
        MobileInput.onMobileRightSideClickFixedUpdate -= playChirpingSound;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate -= playChirpingSound;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate -= playChirpingSound;
    }
    void OnDestroy(){
        MobileInput.onMobileLeftSideClickFixedUpdate -= playChirpingSound;
        MobileInput.onMobileRightSideClickFixedUpdate -= playChirpingSound;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate -= playChirpingSound;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate -= playChirpingSound;
    }
    void playChirpingSound(Touch touch){
        if(touch.phase == TouchPhase.Began){
            selectRandomAudioClip();
            // Play is skipped while a chirp is still sounding.
            if(!chirpingAudioSource.isPlaying){
            chirpingAudioSource.Play();
            }
        }
    }
    void playChirpingSound(bool isUp, bool isDown, bool isHeld){
        // Ignores the event's flags and reacts only on the frame A or D goes down, so holding a
        // key chirps once.
        if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D)){
            selectRandomAudioClip();
            if(!chirpingAudioSource.isPlaying){
            chirpingAudioSource.Play();
            }
        }
    }
    void selectRandomAudioClip(){
        chirpingAudioSource.clip = chirpingClips[UnityEngine.Random.Range(0, chirpingClips.Length)];
    }
}
