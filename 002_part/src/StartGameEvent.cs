/*
 * Raises onStartGame on every frame with a mouse press or any touch, so listeners may receive it
 * many times while a finger stays down.
 */
using UnityEngine;

public class StartGameEvent : MonoBehaviour
{
    public delegate void StartGameDel();

    public static event StartGameDel onStartGame;

    // Update is called once per frame
    void Update()
    {
        onTapScreen();
    }

    public void onTapScreen() {
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0) {
            print("touched");
            if (onStartGame != null) {
                onStartGame();
            }
        }
    }
}
