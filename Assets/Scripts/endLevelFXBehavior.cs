/*
 * Runs an effect along the ball trajectory from the most advanced ball's spline index to the last
 * index. Its speed grows each frame, and once it passes the end it calls endAction and destroys
 * itself.
 */
using UnityEngine;

public class endLevelFXBehavior : MonoBehaviour {

	private int positionOnSpline;
	private Vector3 idealPosition;
	private float speed;
	static public int extraPoints;

	public delegate void callBack();
	public callBack endAction;

	void Start () {
		speed = GameSettings.beginSpeedGameOverFX;
		positionOnSpline = boardBehavior.mostAdvancedBallOnSplinePosition;
		transform.position = TrajectoryHandler.trajectoryPoints[positionOnSpline];
		extraPoints = -1;
	}
	
	void Update () {
		speed += GameSettings.incSpeedGameOverFX;
		positionOnSpline += Mathf.RoundToInt(speed);
		
		if(positionOnSpline > TrajectoryHandler.lastTrajectoryPosition){
			endAction();
			Destroy(gameObject);
		}
		else{
			idealPosition = TrajectoryHandler.trajectoryPoints[positionOnSpline];
		}
		// Closes 70% of the remaining gap each frame. On the final frame idealPosition keeps its
		// previous target. extraPoints counts Update calls from -1, so it reads 0 after the first.
		transform.position += (idealPosition - transform.position) * 0.7f;
		extraPoints ++;
	}
}
