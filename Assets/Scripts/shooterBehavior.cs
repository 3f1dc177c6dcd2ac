/*
 * Holds the shooter at x 0 and y -180 and sets its z angle each frame to shooterRotation, which
 * the tutorial assigns from outside.
 */
using UnityEngine;

public class shooterBehavior : MonoBehaviour {
	
	public float shooterRotation;
	
	void Start () {
		transform.eulerAngles = new Vector3(0f, -180f, 0f);
	}
	
	void Update () {
        float deltaRotation = (shooterRotation - transform.eulerAngles.z - 180f) % 360f + 180f;
		transform.eulerAngles += new Vector3(0f, 0f, deltaRotation * 0.3f);
        transform.eulerAngles = new Vector3(0f, -180f, shooterRotation);
	}
}
