using UnityEngine;

public class SparkleScript : MonoBehaviour {
    Animator sparkleAnimator;

	// Use this for initialization
	void Start () {
        sparkleAnimator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (sparkleAnimator.GetCurrentAnimatorStateInfo(0).IsName("End"))
        {
            Destroy(gameObject);
        }
    }
}
