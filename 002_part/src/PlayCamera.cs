/*
 * Follows the bird upward only, and on any of the three revive events snaps to the revive point of
 * the first queued platform. Horizontal wrapping of the bird comes from BaseCamera's Update.
 */
using UnityEngine;

public class PlayCamera : BaseCamera
{
    void OnEnable()
    {
        ReviveUIElement.onRevive += moveCameraOnRevive;
        ReviveMenuUIElement.onRevive += moveCameraOnRevive;
        ReviveUIAdElement.onReviveAd += moveCameraOnRevive;
    }
    void OnDisable()
    {
        ReviveUIElement.onRevive -= moveCameraOnRevive;
        ReviveMenuUIElement.onRevive -= moveCameraOnRevive;
        ReviveUIAdElement.onReviveAd -= moveCameraOnRevive;
    }
    void OnDestroy()
    {
        ReviveUIElement.onRevive -= moveCameraOnRevive;
        ReviveMenuUIElement.onRevive -= moveCameraOnRevive;
        ReviveUIAdElement.onReviveAd -= moveCameraOnRevive;
    }

    // Update is called once per frame
    protected override void FixedUpdate()
    {
        float posY = Mathf.SmoothDamp(this.transform.position.y, DataController.instance.inGameData.bird.transform.position.y, ref velocity.y, smoothTimeY);

        // SmoothDamp updates velocity on every step, but the position is applied only when it
        // would rise, so the camera never follows the bird down.
        if (posY > this.transform.position.y)
        {
            this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);
        }


    }

    void moveCameraOnRevive()
    {
        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        // Places the camera centre half the orthographic size below the revive point: a size of 5
        // and a point at y 20 give 17.5.
        this.transform.position = new Vector3(this.transform.position.x, revivePoint.position.y - (cam.orthographicSize / 2), this.transform.position.z);
    }


}
