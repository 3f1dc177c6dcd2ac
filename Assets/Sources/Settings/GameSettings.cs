using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Du fondement.
/// </summary>
public class GameSettings : MonoBehaviour {

	// General
	public static bool debugMode = false;
	public bool setDebugMode;

	public static int langId = 0;
	public int setLangId;
	


	/// <summary>
	/// Configurations des niveaux
	/// </summary>
	public static LevelSettings LevelSettings {
		get
		{
			return levelSettings[levelChosedId];
		}
		private set
		{
		}
	}

	static LevelSettings[] levelSettings;
	public LevelSettings[] setLevelSettings;


	/// <summary>
	/// Illusion settings.
	/// 
	/// </summary>
	
	// Longueur max des boules de meme couleurs
	public static int sameColorSequenceMaxLength = 4;
	
	// Distribution des boules de meme couleur
	public static int[] sameColorSequenceRandomDistribution = new int[]{1,7,2,2};

	// Vitesse des Boules sur le Plateau
	public static float shootedBallSpeed = 5f;

	// Rayon de l'orbite des Boules du Tireur
	public static float shootedBallBirthRadius = 13f;
	
	// Longueur de la cycloide du tireur
	public static float shooterMotionLinearisationFactor = 0.3f; // Expected : 0 to 1
	
	// Longueur de la cycloide des boules du plateau
	public static float boardBallMotionCycleSpeed = 0.020f;

	// Amplitudes des boules du plateau
	public static float boardBallMotionAmplitude = 5f;
	
	// Pause entre deux cycles de mouvements, relative a la duree du cycle
	public static float boardBallMotionPauseTimeRatio = 0f;

	
	// Rayon de la position des boules
	public static float randomPositionRadius = 0f;

	public static List<string> boardBallModelsNames = new List<string>(new string[]{"originalBall-Red", "originalBall-Blue", "originalBall-Green", "originalBall-Phosphore"});
	public static List<int> boardBallsMinChainLength = new List<int>(new int[]{3,3,3,999});
	public static List<string> shooterBallModelsNames = new List<string>(new string[]{"originalBall-Red", "originalBall-Blue", "originalBall-Green", "originalBall-Med"});


	/// <summary>
	/// Score values.
	/// </summary>
	/// 
	public static int scoreBasicChain = 1000; // Eliminer une chaine composee de 3 boules nous fait oblenir 1000 points
	public static int scoreBonusPerBall = 1000; // Chaque boule supplementaire obtient 1000 points de plus 

	public static int TimeScoreMax = 10000; // Bonus de temps maximal


	/// <summary>
	/// Level settings.
	/// </summary>
	///
	
	public static int lastAvailableLevelId = 3;

	// Longueur de la spline des boules du plateau
	public static float ballMotionLinearisationFactor = 0.1f; // Expected : 0 to 1

	// Maximum collision pertitude
	public static float epsilon = 0.02f;
	
	public static float beginSpeedGameOverFX = 8f;
	public static float incSpeedGameOverFX = 0.4f;
	
	public static int pointsByPhos = 10000;
	
	public static int globalScore = 0;
	
	public static int phosEliminated = 0;

	public static int levelChosedId = 0;

	// Score itself
	public static float gameTime = 0;


	/*** FUNCTIONS ***/

	void Start()
	{
		langId = setLangId;
		levelSettings = setLevelSettings;

		lastAvailableLevelId = setLevelSettings.Length - 1;

		debugMode = setDebugMode;

		this.GetComponent<page_logoSceneBehavior>().myStart();
	}
	
	void Update()
	{}
	
	public static void loadSettingsAndGo(int levelId)
	{
		levelChosedId = levelId;
		
		globalScore = 0;
		phosEliminated = 0;
		scoreByBall = new List<int>(new int[4]); // Nouvelle Partie
		
		gameTime = 0;

		FadeCS fade = Camera.main.GetComponent<FadeCS>();
		fade.fadingSpeed = 0.7f;

		fade.functionToCall = delegate() {
			if (levelId == 0) {
				Application.LoadLevel ("playground");
			} else {
				Application.LoadLevel ("transition");
			}
		};
	}

	/// <summary>
	/// Gets the mouse position as a normalized vector.
	/// </summary>
	/// <returns>The mouse position from (0,0).</returns>
	public static Vector3 getMousePositionNormalizedVector() 
	{
		return (Input.mousePosition - new Vector3(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2, 0)).normalized;
	}


	public static int getMotionSpeed()
	{
		float placementGap = boardBehavior.onBoardBallPopulation[0].GetComponent<ballBehavior>().positionOnSpline;
		float MAX_PLACEMENT = TrajectoryHandler.trajectoryPoints.Count / 3f;

		float valueInc = placementGap / MAX_PLACEMENT;
		valueInc = valueInc > 1 ? 1 : valueInc;
		
		return Mathf.Min (Mathf.RoundToInt((1f - valueInc) * 22 + 3), 20);
	}


	public static List<int> scoreByBall;
}
