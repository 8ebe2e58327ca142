/*
 * Counts down from timeLeft after TriggerPlayerDeath.onDeath fires and shows whole seconds in the
 * Text component. When less than half a second remains, it invokes the skip button's click and
 * resets to the ready state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class countdownUI : UIElement
{
    private bool timerOn;
    private float timer;
    public Button skipButton;


    public float timeLeft = 10f;

    // Start is called before the first frame update
    void Start()
    {
        timer = timeLeft;
        // The int cast truncates, so 9.7 shows as 9.
        GetComponent<Text>().text = ((int)timer).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (timerOn)
        {
            timer -= Time.deltaTime;
            GetComponent<Text>().text = ((int)(timer)).ToString();
        }
        
        // Fires below 0.5 rather than 0, while the display already reads 0. With timeLeft 10 it
        // fires about 9.5 seconds after the countdown starts.
        if( timerOn && (timer < 0.5))
        {
            skipButton.onClick.Invoke();

            //reset to ready state
            timer = timeLeft;
            timerOn = false;
        }
    }

    private void OnEnable()
    {
        TriggerPlayerDeath.onDeath += startCountdown;
    }

    private void OnDisable()
    {
        TriggerPlayerDeath.onDeath -= startCountdown;
    }

    private void OnDestroy()
    {
        TriggerPlayerDeath.onDeath -= startCountdown;
    }

    public virtual void startCountdown()
    {
        timerOn = true;
    }

    public void setTimerZero()
    {
        // While the countdown runs, the next Update sees this value below 0.5 and fires the skip
        // button.
        timer = 0f;
    }

    
}
