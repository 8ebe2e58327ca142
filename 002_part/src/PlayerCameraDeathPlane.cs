/*
 * Death trigger that tracks the camera the same way as PhysicsCameraDeathPlane. Each Update it
 * eases toward the camera's bottom edge, minus half its box height, plus deathPlaneOffset. On
 * revive events it jumps to the revive point of the first queued platform, and it enables its
 * collider when the game starts. It derives from TriggerPlayerDeath, so Start runs the base setup
 * before fetching its own references.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerCameraDeathPlane : TriggerPlayerDeath
{
    public GameObject mainCamObject;
    public float deathPlaneOffset;
    Vector2 velocity;
    PlayCamera playCamScript;
    Camera mainCam;
    BoxCollider2D deathCollider;
    /// <summary>
    /// Static, so one value is shared by all instances; resetRevived clears it.
    /// </summary>
    public static bool revived = false;
    void OnEnable()
    {
        ReviveUIElement.onRevive += moveDeathPlaneOnRevive;
        ReviveMenuUIElement.onRevive += moveDeathPlaneOnRevive;
        ReviveUIAdElement.onReviveAd += moveDeathPlaneOnRevive;
        TriggerGameStart.onGameStart += enableDeathCollider;
    }
    void OnDisable()
    {
        ReviveUIElement.onRevive -= moveDeathPlaneOnRevive;
        ReviveMenuUIElement.onRevive -= moveDeathPlaneOnRevive;
        ReviveUIAdElement.onReviveAd -= moveDeathPlaneOnRevive;
        TriggerGameStart.onGameStart -= enableDeathCollider;
    }
    void OnDestroy()
    {
        ReviveUIElement.onRevive -= moveDeathPlaneOnRevive;
        ReviveMenuUIElement.onRevive -= moveDeathPlaneOnRevive;
        ReviveUIAdElement.onReviveAd -= moveDeathPlaneOnRevive;
        TriggerGameStart.onGameStart -= enableDeathCollider;
    }
    protected override void Start()
    {
        base.Start();
        mainCam = mainCamObject.GetComponent<Camera>();
        playCamScript = mainCamObject.GetComponent<PlayCamera>();
        deathCollider = GetComponent<BoxCollider2D>();
    }
    void Update()
    {
        followCamera();
    }
    public void resetRevived(){
       revived = false;
    }
    void followCamera()
    {
        // Same target as the revive jump below, except for deathPlaneOffset, which only this
        // smoothed follow adds.
        float posY = Mathf.SmoothDamp(this.transform.position.y, mainCamObject.transform.position.y + (mainCam.orthographicSize * -1f) - (deathCollider.size.y / 2) + deathPlaneOffset, ref velocity.y, playCamScript.smoothTimeY);
        this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);
    }
    void moveDeathPlaneOnRevive()
    {
        Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
        this.transform.position = new Vector3(this.transform.position.x, revivePoint.position.y + (mainCam.orthographicSize * -1f) - (deathCollider.size.y / 2), this.transform.position.z);
    }
    void enableDeathCollider()
    {
        deathCollider.enabled = true;
    }
}
