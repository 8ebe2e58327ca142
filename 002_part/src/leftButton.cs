using UnityEngine;

public class leftButton : MonoBehaviour
{
    public GameObject bird;
    private bool mousedown;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (mousedown)
        {
        }
    }

    private void OnMouseDrag()
    {
    }

    private void OnMouseDown()
    {
        print("onMouseDown");
        mousedown = true;
    }

    private void OnMouseUp()
    {
        mousedown = false;
    }
}
