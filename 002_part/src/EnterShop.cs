/*
 * When any 2D collider enters this trigger, it passes waitTime to the onEnterShopTimed subscribers
 * and loads the IAP scene after that many seconds. Each further entry starts another coroutine and
 * another load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterShop : MonoBehaviour
{
    public delegate void EnterShopTriggerTimed(float seconds);
    public static event EnterShopTriggerTimed onEnterShopTimed;

    public float waitTime = 0.5f;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (onEnterShopTimed != null)
        {
            onEnterShopTimed(waitTime);
        }
        enterShop(waitTime);
    }

    void enterShop(float time)
    {
        StartCoroutine(enterShopEnum(time));
    }

    IEnumerator enterShopEnum(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("IAP");
    }
}
