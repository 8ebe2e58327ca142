/*
 * Holds two camera behaviours that wrap the bird across the screen's sides and follow it
 * vertically. Both compute left and right world bounds once in Start, from the orthographic size
 * scaled by how the screen's aspect compares to a target width:height ratio. Each Update, when the
 * bird crosses one bound it is teleported to the opposite one. BaseCamera follows the bird's y in
 * FixedUpdate through virtual methods. cameraCtrl instead follows in LateUpdate within limits and
 * moves toward the revive point on two revive events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseCamera : MonoBehaviour
{
    public float smoothTimeY = 0.05f;
    public float targetWidthRatio = 3f;
    public float targetHeightRatio = 4f;
    public float boundsOffset;
    protected Camera cam;
    protected Vector2 velocity;
    /// <summary>
    /// The bounds are computed once in Start, so a later change of screen or orthographic size does
    /// not update them.
    /// </summary>
    protected float worldSpaceLeftBounds;
    protected float worldSpaceRightBounds;
    protected float screenRatio;
    protected float targetRatio;
    
    protected virtual void Start()
    {
        cam = GetComponent<Camera>();
        screenRatio = (float)Screen.width / Screen.height;
        targetRatio = targetWidthRatio / targetHeightRatio;
        // Example: a 1080x1920 screen gives 0.5625 and the 3:4 target gives 0.75, so the
        // multiplier is 0.75; an orthographic size of 5 then puts the bounds at -3.75 and 3.75,
        // widened by boundsOffset.
        float cameraSizeMultiplier = screenRatio / targetRatio;
        worldSpaceLeftBounds = -cam.orthographicSize * cameraSizeMultiplier - boundsOffset;
        worldSpaceRightBounds = cam.orthographicSize * cameraSizeMultiplier + boundsOffset;
    }
    protected virtual void Update()
    {
        // The bird keeps its y when moved to the opposite bound; assigning the Vector2 back to
        // position sets z to 0.
        Vector2 newBirdPos = DataController.instance.inGameData.bird.transform.position;
        if (newBirdPos.x > worldSpaceRightBounds)
        {
            newBirdPos.x = worldSpaceLeftBounds;
            DataController.instance.inGameData.bird.transform.position = newBirdPos;
        }
        else if (newBirdPos.x < worldSpaceLeftBounds)
        {
            newBirdPos.x = worldSpaceRightBounds;
            DataController.instance.inGameData.bird.transform.position = newBirdPos;
        }
    }
    // Update is called once per frame
    protected virtual void FixedUpdate()
    {
        // Follows the bird both up and down; PlayCamera overrides this with an upward-only follow.
        float posY = Mathf.SmoothDamp(this.transform.position.y, DataController.instance.inGameData.bird.transform.position.y, ref velocity.y, smoothTimeY);
        this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);

    }
}
public class cameraCtrl : MonoBehaviour
{
    public float smoothTimeY = 0.05f;
    public float targetWidthRatio = 3f;
    public float targetHeightRatio = 4f;
    public float boundsOffset;
    private Camera cam;
    private Vector2 velocity;
    private float worldSpaceLeftBounds;
    private float worldSpaceRightBounds;
    private float screenRatio;
    private float targetRatio;
    void OnEnable()
    {
        // Listens only to these two revive events, not to the ad revive used by PlayCamera.
        ReviveUIElement.onRevive += moveCameraOnRevive;
        ReviveMenuUIElement.onRevive += moveCameraOnRevive;
    }
    void OnDisable()
    {
        ReviveUIElement.onRevive -= moveCameraOnRevive;
        ReviveMenuUIElement.onRevive -= moveCameraOnRevive;
    }
    void OnDestroy()
    {
        ReviveUIElement.onRevive -= moveCameraOnRevive;
        ReviveMenuUIElement.onRevive -= moveCameraOnRevive;
    }

    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
        screenRatio = (float)Screen.width / Screen.height;
        targetRatio = targetWidthRatio / targetHeightRatio;
        float cameraSizeMultiplier = screenRatio / targetRatio;
        worldSpaceLeftBounds = -cam.orthographicSize * cameraSizeMultiplier - boundsOffset;
        worldSpaceRightBounds = cam.orthographicSize * cameraSizeMultiplier + boundsOffset;
        Debug.Log("Screen width: " + Screen.width);
        Debug.Log("Screen height: " + Screen.height);
        Debug.Log("orthographic size: " + cam.orthographicSize);
        Debug.Log("world space left bounds: " + worldSpaceLeftBounds);
        Debug.Log("world space right bounds: " + worldSpaceRightBounds);
    }
    // Update is called once per frame
    void Update()
    {
        Vector2 newBirdPos = DataController.instance.inGameData.bird.transform.position;
        if (newBirdPos.x > worldSpaceRightBounds)
        {
            newBirdPos.x = worldSpaceLeftBounds;
            DataController.instance.inGameData.bird.transform.position = newBirdPos;
        }
        else if (newBirdPos.x < worldSpaceLeftBounds)
        {
            newBirdPos.x = worldSpaceRightBounds;
            DataController.instance.inGameData.bird.transform.position = newBirdPos;
        }
    }
    // Update is called once per frame
    void LateUpdate()
    {
        // Movement rules: targets below 0 are ignored, upward moves always apply, and downward
        // moves apply only while the target is at most 55. A camera at 30 with target 28 moves
        // down to 28; a camera at 60 with target 58 stays where it is.
        float posY = Mathf.SmoothDamp(this.transform.position.y, DataController.instance.inGameData.bird.transform.position.y, ref velocity.y, smoothTimeY);
        if (posY < 0f)
        {
            return;
        }
        if (posY > this.transform.position.y)
        {
            this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);
        }
        if (posY > 55f)
        {
            return;
        }
        if (posY < this.transform.position.y)
        {
            this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);

        }

    }

    void moveCameraOnRevive()
    {
        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        StartCoroutine(moveCameraOnReviveEnum(revivePoint));
    }
    IEnumerator moveCameraOnReviveEnum(Transform revivePoint)
    {
        // The coroutine applies a single SmoothDamp step toward half the orthographic size below
        // the revive point and ends after one frame, so each revive moves the camera by one
        // smoothing step.
        float posY = Mathf.SmoothDamp(transform.position.y, revivePoint.position.y - (cam.orthographicSize / 2), ref velocity.y, smoothTimeY);
        transform.position = new Vector3(transform.position.x, posY, transform.position.z);
        yield return null;
    }
}
