using UnityEngine;

public class BirdSounds : MonoBehaviour {
    public AudioClip[] chirpingClips;
    AudioSource chirpingAudioSource;
    // Use this for initialization
    void Start() {
        chirpingAudioSource = GetComponent<AudioSource>();
    }

    void OnEnable(){
        MobileInput.onMobileLeftSideClickFixedUpdate += playChippingSound;
        MobileInput.onMobileRightSideClickFixedUpdate += playChippingSound;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate += playChippingSound;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate += playChippingSound;
    }
    void OnDisable(){
        MobileInput.onMobileLeftSideClickFixedUpdate -= playChippingSound;
        MobileInput.onMobileRightSideClickFixedUpdate -= playChippingSound;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate -= playChippingSound;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate -= playChippingSound;
    }
    void OnDestroy(){
        MobileInput.onMobileLeftSideClickFixedUpdate -= playChippingSound;
        MobileInput.onMobileRightSideClickFixedUpdate -= playChippingSound;

        KeyboardInput.onKeyboardLeftSideClickFixedUpdate -= playChippingSound;
        KeyboardInput.onKeyboardRightSideClickFixedUpdate -= playChippingSound;
    }
    void playChippingSound(Touch touch){
        if(touch.phase == TouchPhase.Began){
            selectRandomAudioClip();
            if(!chirpingAudioSource.isPlaying){
            chirpingAudioSource.Play();
            }
        }
    }
    void playChippingSound(bool isUp, bool isDown, bool isHeld){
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
