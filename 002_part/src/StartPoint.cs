using UnityEngine;

public class StartPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DataController.instance.inGameData.bird.transform.SetPositionAndRotation(transform.position, transform.rotation);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
