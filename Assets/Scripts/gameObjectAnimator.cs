using UnityEngine;

public class gameObjectAnimator : MonoBehaviour {
	private int Radius = 20;
	private int Speed = 5;
	
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(Radius, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits the origin at radius 20, turning 5 degrees about z each frame.
		transform.RotateAround (Vector3.zero, new Vector3(0.0f, 0.0f, 1f), Speed);
	}
}
