/*
 * At startup, looks up the nine scene objects named by their row and column indices and records a
 * matching 3×3 grid of positions spaced 20 units apart.
 */
using UnityEngine;

public class logoBehavior : MonoBehaviour {
	
	private Vector2[,] partPosition = new Vector2[3,3];
	
	private GameObject[,] partObjects = new GameObject[3,3];
	
	// Use this for initialization
	void Start () 
	{
		for (int i = 0 ; i < 3 ; i++) 
		{
			for (int j = 0; j < 3 ; j++) 
			{
				partObjects[i,j] = GameObject.Find ("square-"+i+"-"+j);
				partPosition[i,j] = new Vector2 (i*20, j*20);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 0 ; i < 3 ; i++) 
		{
			for (int j = 0; j < 3 ; j++) {}
		}
	}
}
