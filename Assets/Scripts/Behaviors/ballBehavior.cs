/*
 * Moves one ball, either as part of the chain following TrajectoryHandler.trajectoryPoints by
 * index positionOnSpline, or as a shot ball travelling along shootedBallDirection. Chain balls are
 * stored in the static list boardBehavior.onBoardBallPopulation, and onBoardId is their index
 * there. A shot ball that touches a chain ball either joins the list through
 * boardBehavior.insertBall or, for "Med" balls, reports a "Phosphore" hit. A chain ball whose
 * index runs past the trajectory sets ballTyphooned and removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ballBehavior : MonoBehaviour {

	public bool hasBeenShooted;
	public int onBoardId;
	public int positionOnSpline;
	public int type;
	public Vector3 shootedBallDirection = new Vector3(0,0,0);
	public bool isConnectedToNextOne = true;
	public float size = 5f;
	public Vector3 idealPosition; //position in 3D space
	public Vector3 idealRotation = new Vector3(1, 0, 0);
	public int backwardInertie;
	public List<GameObject> attachedFX = new List<GameObject>();
	public static bool ballTyphooned = false;
		
	// Use this for initialization	
	void Start () {
		idealPosition = transform.position;
	}	

	public void DestroyBall() {
		// The ball at onBoardId + 1 is marked disconnected before removal, and updateOnBoardIds
		// renumbers the others so every onBoardId matches its list index again.
		if (onBoardId < boardBehavior.onBoardBallPopulation.Count - 1) {
			boardBehavior.onBoardBallPopulation[onBoardId + 1].GetComponent<ballBehavior>().isConnectedToNextOne = false; // need to avoid link
		}
		boardBehavior.onBoardBallPopulation.RemoveAt(onBoardId);
		boardBehavior.updateOnBoardIds ();
		Destroy (gameObject);
	}

	public bool getNextCollide() {
		if (onBoardId > 0) {
			GameObject nextBall = boardBehavior.onBoardBallPopulation [onBoardId - 1];
			var currentDistance = Vector3.Distance(nextBall.transform.position, this.transform.position);
			var shouldDistance = this.GetComponent<SphereCollider>().radius + nextBall.GetComponent<SphereCollider>().radius;
			// Touching is judged loosely, within 14 times the summed radii; with radii 0.5 each,
			// the balls count as touching up to 14 units apart.
			return currentDistance <= shouldDistance * 14;
		} else {
			return false;
		}
	}

	public void setToDisconnected() {
		isConnectedToNextOne = false;
	}

	// Update is called once per frame
	void Update () {
		if (hasBeenShooted == true) {
			// A shot ball with no direction yet slides 1 unit along world x each frame until it is
			// within 1 of shootedBallBirthRadius from the origin.
			if ( shootedBallDirection == Vector3.zero ) {
				if ( transform.position != Vector3.zero ) {
					if (transform.position.magnitude < GameSettings.shootedBallBirthRadius - 1 ) {
						this.transform.Translate ( new Vector3(1, 0, 0), Space.World );
					} 
				}
			} else {
				this.transform.position += shootedBallDirection;
				// Shot balls farther than 200 units from the origin are destroyed.
				if (transform.position.magnitude > 200f) {
					Destroy(gameObject);
				}
			}
		} else {
			if (positionOnSpline >= 0) {
				if (positionOnSpline < TrajectoryHandler.trajectoryPoints.Count) {
					// The target point gets fresh random jitter every frame, of radius
					// randomPositionRadius.
					idealPosition = TrajectoryHandler.trajectoryPoints [positionOnSpline] + Random.insideUnitSphere * GameSettings.randomPositionRadius;
				} else {
					ballTyphooned = true;
					// Destroy is deferred to the end of the frame, so the rest of this Update
					// still runs.
					this.DestroyBall();
				}

				if (idealPosition.z >= 20) {
					// Scale shrinks as the spiral climbs in z: at z = 20 it is 13.6, and at z =
					// 500 it is 4.
					transform.localScale = Vector3.one * (14 - idealPosition.z / 50);
				}
			} else {
				// A negative index parks the ball at the first trajectory point.
				idealPosition = TrajectoryHandler.trajectoryPoints [0];
			}
			// Each frame covers a fixed fraction of the remaining gap; with factor 0.1, a 10-unit
			// gap becomes 9.
			transform.position += (idealPosition - transform.position) * GameSettings.ballMotionLinearisationFactor;

			transform.Rotate (new Vector3(1, 1, 0.5f));
		}		
	}

	void OnTriggerEnter(Collider otherOne) {
		// Only a shot ball touching a ball that has not been shot reacts.
		if (!otherOne.name.Contains ("tutoTrigger") && hasBeenShooted && otherOne.gameObject.GetComponent<ballBehavior>().hasBeenShooted == false) {
			if (!this.name.Contains ("Med")) {
				attachedFX.ForEach((GameObject FX) => { Destroy (FX); });
				
				hasBeenShooted = false;
				Instantiate (Resources.Load("gameFX/impact"), otherOne.transform.position, Quaternion.identity);
				var otherInBoard = boardBehavior.onBoardBallPopulation[otherOne.gameObject.GetComponent<ballBehavior>().onBoardId];
				// The shot ball stops being a projectile and is inserted right after the ball it
				// hit.
				boardBehavior.insertBall(this.gameObject, otherInBoard.GetComponent<ballBehavior>().onBoardId + 1);
			} else {
				// "Med" balls never join the chain; they act only on "Phosphore" targets and keep
				// flying afterwards.
				if (otherOne.name.Contains ("Phosphore")) {				
					Instantiate (Resources.Load("gameFX/impact"), otherOne.transform.position, Quaternion.identity);
					boardBehavior.chelatingHitPhosphore(otherOne.gameObject.GetComponent<ballBehavior>().onBoardId);

				}
			}
		}
	}
}
