/*
 * Keeps a death-plane box just under the camera's view. Each Update it eases its y toward the
 * camera's bottom edge, minus half the box height, plus deathPlaneOffset, using the camera's own
 * smoothing time. On a revive event it jumps straight to the matching spot computed from the
 * revive point of the first queued platform. The game-start event turns the box collider on, and
 * followCamera and all the handlers rely on the references filled in Start.
 */
using UnityEngine;

 public class PhysicsCameraDeathPlane : MonoBehaviour
    {
        public GameObject mainCamObject;
        public float deathPlaneOffset;
        Vector2 velocity;
        PlayCamera playCamScript;
        Camera mainCam;
        BoxCollider2D deathCollider;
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
        // Use this for initialization
        protected virtual void Start()
        {
            mainCam = mainCamObject.GetComponent<Camera>();
            playCamScript = mainCamObject.GetComponent<PlayCamera>();    
            deathCollider = GetComponent<BoxCollider2D>();
        }

        // Update is called once per frame
        void Update()
        {
            followCamera();
        }
        void followCamera()
        {
            // Example: camera y 10, orthographic size 5, box height 2 and offset 0 give a target
            // of 10 - 5 - 1 = 4, which puts the box's top at the view's bottom edge when its scale
            // is 1.
            float posY = Mathf.SmoothDamp(this.transform.position.y, mainCamObject.transform.position.y + (mainCam.orthographicSize * -1f) - (deathCollider.size.y / 2) + deathPlaneOffset, ref velocity.y, playCamScript.smoothTimeY);
            this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);
        }
        void moveDeathPlaneOnRevive()
        {
            Transform revivePoint = DataController.instance.inGameData.platformQueue.Peek().transform.Find("RevivePoint");
            // Jumps without smoothing and leaves out deathPlaneOffset; velocity keeps its old
            // value for the next SmoothDamp call.
            this.transform.position = new Vector3(this.transform.position.x, revivePoint.position.y + (mainCam.orthographicSize * -1f) - (deathCollider.size.y / 2), this.transform.position.z);
        }

        void enableDeathCollider(){
            deathCollider.enabled = true;
        }

    }
