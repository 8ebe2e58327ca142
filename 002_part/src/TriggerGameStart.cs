/*
 * Starts the game once, when an object tagged "Player" first enters this trigger.
 */
using UnityEngine;

public class TriggerGameStart : MonoBehaviour
{
    public delegate void GameStartTrigger();
    public static event GameStartTrigger onGameStart;

    private bool isStarted = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isStarted && collision.gameObject.tag.Equals("Player"))
        {
            isStarted = true;
            if (onGameStart != null)
            {
                onGameStart();
            }
        }
    }
}
