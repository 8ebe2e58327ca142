/*
 * Kills the player when an object tagged "Player" enters this trigger. The first death raises
 * onDeath; once the revive menu's one revive has been used (PlayerCameraDeathPlane.revived), a
 * death raises onDeathSecond instead.
 */
using UnityEngine;

public class TriggerPlayerDeath : MonoBehaviour
{
    public delegate void PlayerDeathTrigger();
    public static event PlayerDeathTrigger onDeath;
    public static event PlayerDeathTrigger onDeathSecond;

    protected virtual void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.gameObject.tag.Equals("Player"))
        {
            return;
        }
        if (PlayerCameraDeathPlane.revived)
        {
            if (onDeathSecond != null)
            {
                onDeathSecond();
            }
        }
        else if (onDeath != null)
        {
            onDeath();
        }
    }
}
