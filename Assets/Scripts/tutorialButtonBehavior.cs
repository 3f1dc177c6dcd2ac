using UnityEngine;

public class tutorialButtonBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(boardBehavior.onBoardBallPopulation.Count > 1){
			GameObject bestSolutionHere = boardBehavior.onBoardBallPopulation[findNewBestSolution()];
			transform.position = TrajectoryHandler.trajectoryPoints[bestSolutionHere.GetComponent<ballBehavior>().positionOnSpline + 15] * 0.9f;
			transform.position = new Vector3(transform.position.x, transform.position.y, -15);
		}
		
		// dis longtemps quil peut plus jouer 
		if(GameSettings.globalScore > 10000){
			Destroy(gameObject);
		}
	}
	
	// compte le nombre de boules similaires a cote des autres
	
	int findNewBestSolution(){
		int bestSolutionId = boardBehavior.onBoardBallPopulation.Count;
		int bestPoints = 0;
		int points = 0;
		int thisColor = boardBehavior.shootedBall.GetComponent<ballBehavior>().type;
		
		for(int i=boardBehavior.onBoardBallPopulation.Count - 1; i >= 0; i--){
			if(boardBehavior.onBoardBallPopulation[i].GetComponent<ballBehavior>().type == thisColor)points ++;
			else points = 0;
			if(points >= bestPoints){
				bestPoints = points;
				bestSolutionId = i;
			}
		}
		
		return bestSolutionId;
	}
}
