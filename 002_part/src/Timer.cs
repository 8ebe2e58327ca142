/*
 * Shows DataController's hatch timer as HH:MM:SS in the element's Time text every frame. When
 * enabled while no egg is hatching, it resets the saved timer to hatchSeconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : UIElement
{
    private void OnEnable()
    {
        if (!DataController.instance.savedData.isHatching)
        {
            DataController.instance.savedData.hatchTimer = DataController.instance.hatchSeconds;
        }
    }

    private void Update()
    {
        convertTime();
    }

    void convertTime()
    {
        // For example, 3725.9 seconds gives hour 1, then minute 125 / 60 = 2, then second 5, which
        // displays as 01:02:05. Hours of 100 or more print with three digits.
        int hour = (int)DataController.instance.savedData.hatchTimer / 3600;
        int minute = (int)(DataController.instance.savedData.hatchTimer - 3600 * hour) / 60;
        int second = (int)(DataController.instance.savedData.hatchTimer - 3600 * hour - 60 * minute);
        string hourString = hour.ToString();
        string minuteString = minute.ToString();
        string secondString = second.ToString();
        if (hour < 10)
        {
            hourString = "0" + hourString;
        }
        if (minute < 10)
        {
            minuteString = "0" + minuteString;
        }
        if (second < 10)
        {
            secondString = "0" + secondString;
        }
        updateText(hourString + ":" + minuteString + ":" + secondString, "Time");
    }
}
