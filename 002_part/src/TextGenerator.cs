/*
 * Base class whose spawn instantiates the text prefab at the stored pos and rot.
 */
using UnityEngine;

public class TextGenerator : MonoBehaviour
{
    public GameObject text;
    public Vector3 pos;
    public Quaternion rot;

    protected virtual void spawn(RaycastHit2D ray)
    {
        if (ray != null)
        {
            Instantiate(text, pos, rot);
        }
    }
}
