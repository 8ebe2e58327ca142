using UnityEngine;

public class StartCamera : BaseCamera {
    // Update is called once per frame
    protected override void FixedUpdate()
    {
        // Load: Check if bird height is in or below platform..if it is adjust to platform
        float posY = Mathf.SmoothDamp(this.transform.position.y, DataController.instance.inGameData.bird.transform.position.y, ref velocity.y, smoothTimeY);
        float startingPlatformHeight = DataController.instance.inGameData.platformQueue.Peek().GetComponent<RectTransform>().rect.height;
        if(posY < (-startingPlatformHeight/2) + cam.orthographicSize){
            this.transform.position = new Vector3(this.transform.position.x, (-startingPlatformHeight / 2) + cam.orthographicSize, this.transform.position.z);
        } else{
            this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);
        }
    }
}
