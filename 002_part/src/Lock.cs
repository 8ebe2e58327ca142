/*
 * Lock overlay whose buy method logs the purchase and hides the overlay.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{
    public void buy()
    {
        Debug.Log("bought");
        gameObject.SetActive(false);
    }
}
