using UnityEngine;

public class autoRotateBehavior : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by fixed degrees each frame, so the rotation speed depends on the frame rate.
		transform.Rotate (new Vector3(1.3f,0.7f,0.5f));
	}
}
