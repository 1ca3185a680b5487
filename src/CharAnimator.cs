using UnityEngine;

/// <summary>
/// Only holds neck transforms assigned in the inspector; no logic here.
/// </summary>
public class CharAnimator : MonoBehaviour {
    public Transform neck;
    public Transform c_neck;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
