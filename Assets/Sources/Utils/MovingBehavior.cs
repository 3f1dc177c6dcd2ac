/*
 * Eases localPosition from position_init to position_final along a half sine curve over 40 frames,
 * since time steps π/40 per frame from -π/2 to π/2.
 */
using UnityEngine;

public class MovingBehavior : MonoBehaviour {

	public Vector3 position_init;
	public Vector3 position_final;
	private float time;
	
	// Use this for initialization
	void Start () 
	{
		transform.localPosition = position_init;
		time = -Mathf.PI/2;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (time < Mathf.PI/2)
		{
			time += Mathf.PI / 40;
			
			Vector3 vec = position_final - position_init;
			
			transform.localPosition = position_init + vec*(1+Mathf.Sin (time))/2;
		} 
		else transform.localPosition = position_final;
	}
}
