using UnityEngine;

public class ScalingEffectBehavior : MonoBehaviour {

	private Vector3 scale;
	public float amplitude;
	public float speed;

	// Use this for initialization
	void Start () 
	{
		scale = transform.localScale;
		// Overwrites any values set in the Inspector.
		amplitude = 0.2f;
		speed = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		speed += Mathf.PI / 20;
		// The scale factor runs from 1 to 1 + amplitude, which is 1.0 to 1.2. One cycle takes 40
		// frames, so the pace follows the frame rate.
		float z = 1 + amplitude*(1+Mathf.Sin (speed))/2;
		transform.localScale = scale * z;
	}
}
