using UnityEngine;

[System.Serializable]
public class LevelSettings {

	public bool tutorialEnabled;

	// Nb de boules nutri
	public int inQueueBallNumber = 50;

	// Nbre de boules phos total
	public int levelPhosBallsNumber;


	/*** ECHAUFFEMENT ***/

	// Nbre de boule phos pour obtenir le bonus echaufement
	public int scoreLevelPhosBallsNumber;

	// Nom de la spline
	public string splineToLoad;

	/// <summary>
	/// Defaults to an empty string.
	/// </summary>
	public string visualPathName = string.Empty;

	// Playing field heading
	public Vector3 splineOffset = Vector3.zero;
	public Vector3 visualSplineOffset = Vector3.zero;

	// Length of an orbit during the spline length
	public float trajectoryGranulometry
	{
		get
		{
			// This always returns speed, and assignments are ignored. getBallSpacing divides by
			// it, so speed must be nonzero.
			return speed;
		}
		private set
		{}
	}

	// Speed of balls, + numbers of pixels per Orbit cycle
	public float speed = 0.2f;

	// Score = TOTAL distance
	public int extraPointMultiplicator = 30;

	// Score = 10000 - TOTAL time x timePointMultiplicator
	public int timePointMultiplicator = 150;

	public int SplineManualDelimitation;

	public int BonusPerfect;

	// Phos length distribution, [2] phos chains * 2, [3] phos chains * 2, [4] phos chains * 1, .. (more than 2**)
	public int[] phosBallsChainLengthDistribution = new int[] {0,2,2};
}
