using UnityEngine;

public class ScaleTween : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Pulses the scale between its starting size and 1.2 on every axis, one second each way,
        // forever.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.2f, "time", 1, "loopType", iTween.LoopType.pingPong,"easeType",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
