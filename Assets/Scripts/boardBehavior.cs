/*
 * Runs one level of a chain-shooting board. Start fills inQueueBallColors: a fixed list for level
 * 0, otherwise random runs of one color with runs of type 3 inserted. Start also loads the sounds
 * and creates the current and next shooter balls. Each unfrozen Update spawns queued balls at the
 * trajectory start, moves the chain along the spline, closes gaps between neighbours, handles a
 * click as a swap or a shot, and refills the shooter. The static insertBall, checkBlock and
 * chelatingHitPhosphore edit onBoardBallPopulation and then renumber onBoardId. The level ends
 * once the board list and the color queue are both empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class boardBehavior : MonoBehaviour {
	public GameObject newBall;
	/// <summary>
	/// The ball resting on the shooter. Update replaces it with nextShootedBall once it is null or
	/// has travelled beyond its birth radius.
	/// </summary>
	public static GameObject shootedBall;
	public static GameObject nextShootedBall;
	/// <summary>
	/// Index 0 is read as the most advanced ball on the spline, and the last element is the newest.
	/// Each ball's onBoardId mirrors its index, so every insert or removal must be followed by
	/// updateOnBoardIds.
	/// </summary>
	public static List<GameObject> onBoardBallPopulation;
	public int frameNumber;
	public int shootedBallNumber;
	public static int mostAdvancedBallOnSplinePosition=0;
	/// <summary>
	/// Counts chain explosions in checkBlock. While it is below 3, instantiateNewShooterBall steps
	/// past models whose name contains "Med".
	/// </summary>
	public static int explodedBlockNumber;
	public static AudioClip soundPhosphoreExplosion;
	public static AudioClip soundRegularExplosion;
	public static AudioClip soundEndLevel;
	public static AudioClip soundShoot;
	public static AudioClip soundChelating;
	public static AudioClip soundTouch;
	public static AudioSource mainAudioSource;
	public bool isGameOver=false;
	private GameObject endLevelBall;
	public static bool canshoot;
	public static bool debugMode=GameSettings.debugMode;
	public static bool forceTir;
	private int levelPhosBallsNumber;
	private int inQueueBallNumber;
	private int baseScoreFontSize=-1;
	/// <summary>
	/// Colors not yet spawned, consumed from the front by instantiateNewBoardBall. An empty list
	/// together with an empty board ends the level.
	/// </summary>
	public static List<int> inQueueBallColors=new List<int>();
	private static bool _freeze=false;
	private static float pauseTime=0;
	public static bool freeze { get{return _freeze;} set
		{_freeze=value;
			// Setting freeze to true stores the pause start. Setting it back to false adds the
			// paused span to totalTime, which still holds the start time, so the pause drops out
			// of the final duration. Example: start 10, pause from 30 to 40, so totalTime becomes
			// 20; ending at 50 gives 30 seconds.
			if(_freeze && pauseTime==0){ pauseTime=Time.time;}else if(pauseTime!=0){totalTime+=Time.time-pauseTime;pauseTime=0;}
		}}
	/// <summary>
	/// During play this holds the start timestamp. At level end Update replaces it with the elapsed
	/// duration.
	/// </summary>
	public static float totalTime { get{return GameSettings.gameTime;} set{ GameSettings.gameTime=value;} }
	public static GameObject onSceneShooter;
	// Use this for initialization

	void Start () {
		// Start timestamp; Update subtracts it from Time.time when the level ends.
		totalTime = Time.time;
		forceTir = false;
		canshoot = true;
		isGameOver = false;
		levelPhosBallsNumber = GameSettings.LevelSettings.levelPhosBallsNumber;
		inQueueBallNumber = GameSettings.LevelSettings.inQueueBallNumber;
		
		onBoardBallPopulation = new List<GameObject>();
		Random.seed = Mathf.RoundToInt(Time.time);
		TrajectoryHandler.Start();
		shootedBallNumber = 0;
		explodedBlockNumber = 0;

		//Instantiate Background
		string visualPathName=GameSettings.LevelSettings.visualPathName;
		GameObject currentVisual = Instantiate(Resources.Load(visualPathName),new Vector3(0,0,250),Quaternion.identity) as GameObject;
		Vector3 visualSplineOffset=GameSettings.LevelSettings.visualSplineOffset;
		currentVisual.transform.position+= visualSplineOffset;

		//transition
		gameObject.GetComponent<FadeCS>().fadingSpeed=-0.4f;

		//wormhole
		Instantiate(Resources.Load("gameElements/Wormhole"),TrajectoryHandler.centerPoint,Quaternion.identity);

		if(GameSettings.LevelSettings.tutorialEnabled){
		GameObject tutorialGO= Instantiate(Resources.Load("gameElements/tutorialGameItem"), Vector3.zero, Quaternion.identity) as GameObject;
		tutorialGO.transform.eulerAngles=new Vector3(0,180,-90);}
		// Level 0 uses a fixed color order, and its first shooter ball is forced below.
		if(GameSettings.levelChosedId==0){
			inQueueBallColors=new List<int>(new int[]{1,1,0,2,2,3,3,3,1,1,1});
		}else{
			//ONLY FOR NOT TUTORIAL
			inQueueBallColors.Clear();
			// Builds a weighted table in which index i appears
			// sameColorSequenceRandomDistribution[i] times, so a uniform pick yields run length
			// i+1 with that weight. Example: {0,2,1} gives {1,1,2}, so a run of 2 is twice as
			// likely as a run of 3.
			List<int> sequencesDistroOpportunities=new List<int>();
			for(int i=0;i<GameSettings.sameColorSequenceRandomDistribution.Length;i++){
				for(int j=0;j<GameSettings.sameColorSequenceRandomDistribution[i];j++){
					sequencesDistroOpportunities.Add(i);		
				}
			}
			int inQueueBallCounter=0;
			//Distribute balls in groups
			int currentColor=0;
			int sequenceProvidedLength=0;
			// Whole runs are appended, so the queue can exceed inQueueBallNumber. Example: with 9
			// queued, a target of 10 and a run of 3, the queue ends at 12.
			while(inQueueBallCounter<inQueueBallNumber){
				sequenceProvidedLength=sequencesDistroOpportunities[Random.Range(0,sequencesDistroOpportunities.Count)]+1;
				// Random.Range on ints excludes the max, so the step is 1 to Count-2, and the
				// modulo keeps colors in 0 to Count-2. A step is never a multiple of Count-1, so
				// consecutive runs always differ in color. Example: Count 4 gives colors 0 to 2,
				// and the first run is 1 or 2.
				currentColor=(currentColor+Random.Range(1,GameSettings.boardBallModelsNames.Count-1))%(GameSettings.boardBallModelsNames.Count-1);
				for(int j=0;j<sequenceProvidedLength;j++){
					inQueueBallCounter++;
					inQueueBallColors.Add(currentColor);
				}
			}

			//Add Phos Balls
			List<int> phosChainLengthOpportunities=new List<int>();
			for(int i=0;i<GameSettings.LevelSettings.phosBallsChainLengthDistribution.Length;i++){
				for(int j=0;j<GameSettings.LevelSettings.phosBallsChainLengthDistribution[i];j++){
					phosChainLengthOpportunities.Add(i);		
				}
			}

			// Each pass inserts one run of type-3 values at a single random index, so the run
			// stays contiguous. The run is limited by the number left. The upper bound is
			// exclusive, so the insertion index is at most Count-2.
			while(levelPhosBallsNumber>0){
				int insertionPlace=Random.Range(0,inQueueBallColors.Count-1);
				// Chain length is drawn from the weighted table built just above, in the same way
				// as the color runs, then capped by the remaining count.
				int sequenceLength=Mathf.Min(levelPhosBallsNumber,phosChainLengthOpportunities[Random.Range(0,phosChainLengthOpportunities.Count)]+1);
				for(int i=0;i<sequenceLength;i++){
					inQueueBallColors.Insert(insertionPlace,3);
					levelPhosBallsNumber--;
				}
			}
		}

		mainAudioSource=gameObject.camera.GetComponent<AudioSource>();
		soundPhosphoreExplosion=Resources.Load("Sounds/ChelateurCourt") as AudioClip;
		soundRegularExplosion=Resources.Load("Sounds/explose2") as AudioClip;
		soundEndLevel=Resources.Load("Sounds/Fin") as AudioClip;
		soundChelating=Resources.Load("Sounds/ChelateurCourt") as AudioClip;
		soundShoot=Resources.Load("Sounds/Shoot2") as AudioClip;
		soundTouch=Resources.Load("Sounds/Touch") as AudioClip;

		// The shooter is found by object name. Shooter balls are parented to it, and its rotation
		// is read back when a ball is fired or reloaded.
		onSceneShooter = GameObject.Find("CentreMedical");

		if(GameSettings.levelChosedId==0){
			shootedBall = Instantiate(Resources.Load("Balls/"+GameSettings.shooterBallModelsNames[3]), Vector3.zero, new Quaternion(0,0,0,0)) as GameObject;
			shootedBall.GetComponent<ballBehavior>().type=3;
			shootedBall.GetComponent<ballBehavior>().hasBeenShooted=true;
			shootedBall.GetComponent<ballBehavior>().isConnectedToNextOne=true;
		}else{
			shootedBall=instantiateNewShooterBall();
		}
		shootedBall.renderer.enabled=true;
		// Placed on the +x axis at the birth radius and parented to the shooter, so it turns with
		// the shooter until fired.
		shootedBall.transform.position =new Vector3 (GameSettings.shootedBallBirthRadius, 0, 0);
		shootedBall.transform.parent = onSceneShooter.transform;

		nextShootedBall = instantiateNewShooterBall();
		shootedBall.renderer.enabled=true;

		ballBehavior.ballTyphooned=false;

	}

	void Update () {

		if(!freeze){

			// Both the board list and the queue are empty, so the level is over. isGameOver stops
			// this block from running again, and totalTime turns from a start time into a
			// duration.
			if(onBoardBallPopulation.Count+inQueueBallColors.Count==0 && endLevelBall==null &&!isGameOver){
				isGameOver=true;
				totalTime=Time.time-totalTime;
				mainAudioSource.PlayOneShot(soundEndLevel);
				endLevelBall=Instantiate(Resources.Load("gameFX/FX_end_Level"),Vector3.zero,Quaternion.identity) as GameObject;
				endLevelFXBehavior endAnimBehavior=endLevelBall.GetComponent<endLevelFXBehavior>();
				// Runs when the end FX finishes: it starts a fade-out, and the scene loads only
				// after the fade calls back.
				endAnimBehavior.endAction=()=>{
					FadeCS fadingCS=Camera.main.GetComponent<FadeCS>();
					fadingCS.fadingSpeed=0.8f;
					fadingCS.functionToCall=()=>{
						if(GameSettings.levelChosedId!=0){
							Application.LoadLevel("gameOver");
						}else{
							PlayerPrefs.SetInt("starsForLevel0",3);
							// Mathf.Max keeps any higher level already unlocked while making sure
							// level 1 is open.
							PlayerPrefs.SetInt("lastUnlockedLevelId",Mathf.Max(1,PlayerPrefs.GetInt("lastUnlockedLevelId",0)));
							Application.LoadLevel("menu");
						}
					};
				};

			}

			if(onBoardBallPopulation.Count>0){
				mostAdvancedBallOnSplinePosition=onBoardBallPopulation[0].GetComponent<ballBehavior>().positionOnSpline;
			}
			// Only the last ball advances by the motion speed, and only while it has no backward
			// inertia. The balls ahead move only through the gap handling below.
			if(onBoardBallPopulation.Count > 0 && onBoardBallPopulation[onBoardBallPopulation.Count-1].GetComponent<ballBehavior>().backwardInertie==0)
			{	onBoardBallPopulation[onBoardBallPopulation.Count-1].GetComponent<ballBehavior>().positionOnSpline+=GameSettings.getMotionSpeed();}
			// Walks from the rear toward index 0, so a push from the last ball reaches the front
			// in the same frame.
			for	(int i = onBoardBallPopulation.Count-1; i >= 0; i--) {
				//Stop Moving When ball goes out of spline
				if(onBoardBallPopulation[i].GetComponent<ballBehavior>().positionOnSpline>TrajectoryHandler.lastTrajectoryPosition){
					// A ball past the trajectory's end keeps moving 5 per frame and skips all gap
					// handling.
					onBoardBallPopulation[i].GetComponent<ballBehavior>().positionOnSpline+=5;
				}else{
					//Motion
					if(onBoardBallPopulation[i].GetComponent<ballBehavior>().backwardInertie>0)
					{onBoardBallPopulation[i].GetComponent<ballBehavior>().positionOnSpline-=4;onBoardBallPopulation[i].GetComponent<ballBehavior>().backwardInertie--;}
					if(i !=0)
					{
						if(GameUtils.getBallsRelative(i,i-1)<10){
							//Is it a a 0 blowed up (matchsticks)
							if(GameUtils.getBallsRelative(i,i-1)<0){
								// The first contact of a ball marked as not connected links it and
								// checks for a match. hasBallBeenInserted is false, so a match
								// needs at least one equal ball before it.
								if(!onBoardBallPopulation[i].GetComponent<ballBehavior>().isConnectedToNextOne){
									onBoardBallPopulation[i].GetComponent<ballBehavior>().isConnectedToNextOne=true;
									checkBlock(i,false);

									// checkBlock may have removed elements, so the remaining
									// indices are stale for this frame.
									break;
								}
								//After a connect, Reset backward Inertie for previous balls that are marked as not connected
								else if (onBoardBallPopulation[i-1].GetComponent<ballBehavior>().backwardInertie>0){
									int j=0;
									// j walks back over connected balls behind i. The inertia is
									// moved to the last of them, i+j, and cleared on i-1.
									while(i+j+1<onBoardBallPopulation.Count && onBoardBallPopulation[i+j+1].GetComponent<ballBehavior>().isConnectedToNextOne){
										j++;
									}
									onBoardBallPopulation[i+j].GetComponent<ballBehavior>().backwardInertie+=onBoardBallPopulation[i-1].GetComponent<ballBehavior>().backwardInertie;
									onBoardBallPopulation[i-1].GetComponent<ballBehavior>().backwardInertie=0;
									if(debugMode)
									{Debug.Log ("Backward Inertie transfered from "+(i-1)+" to "+(i+j));}
								}
							}
							onBoardBallPopulation[i-1].GetComponent<ballBehavior>().positionOnSpline-=(GameUtils.getBallsRelative(i,i-1));
						}
						else if(onBoardBallPopulation[i].GetComponent<ballBehavior>().type==onBoardBallPopulation[i-1].GetComponent<ballBehavior>().type){
							onBoardBallPopulation[i-1].GetComponent<ballBehavior>().positionOnSpline-=3;
							onBoardBallPopulation[i-1].GetComponent<ballBehavior>().backwardInertie+=4;
						}
					}
				}
			}
			// Computed once per frame and used both for firing and for the shooter's displayed
			// rotation.
			float mouseRotation = getMouseRotation ();
			//if newBall appeared on screen and there is no new Ball instantiated
			if (newBall != null) {
				if(onBoardBallPopulation.Count>0){
					// The waiting ball joins the board only when the last ball has moved at least
					// one spacing from the start, so newly spawned balls don't overlap. On an
					// empty board it joins at once.
					if(onBoardBallPopulation[onBoardBallPopulation.Count-1].GetComponent<ballBehavior>().positionOnSpline>=GameUtils.getBallSpacing(newBall,onBoardBallPopulation[onBoardBallPopulation.Count-1])){
						ballBehavior scriptNewBall=newBall.GetComponent<ballBehavior>();
						onBoardBallPopulation.Add (newBall);
						scriptNewBall.isConnectedToNextOne=true;
						scriptNewBall.onBoardId=onBoardBallPopulation.Count-1;
						newBall=null;
					}
				 }else{
					ballBehavior scriptNewBall=newBall.GetComponent<ballBehavior>();
					onBoardBallPopulation.Add (newBall);
					scriptNewBall.onBoardId=0;
					newBall=null;
				}
			}
			
			// A new ball is spawned only when none is waiting at the trajectory start.
			if(inQueueBallColors.Count>0 && newBall==null){
				//instantiate new Ball Then time the moving after first iteration
					newBall=instantiateNewBoardBall();
					newBall.transform.position=TrajectoryHandler.trajectoryPoints[0];
				newBall.GetComponent<ballBehavior>().idealPosition=newBall.transform.position;
				inQueueBallNumber--;
			}

			//Check that the ShootedBallSend To Board Are OnBoard 
			if(shootedBall!=null 
			   && !isBallTypePresentOnBoard(shootedBall.GetComponent<ballBehavior>().type)){
				// A shooter ball whose type is neither on the board nor in the queue can never
				// match anything, so it is dropped. The refill steps below then replace it.
				Destroy (shootedBall);
				shootedBall=null;
			}
			if(nextShootedBall!=null 
			   && !isBallTypePresentOnBoard(nextShootedBall.GetComponent<ballBehavior>().type)){
				Destroy (nextShootedBall);
				nextShootedBall=null;
			}


			//if preview zone is not empty and mouse left button pressed or touch (tablet)
			if (canshoot) {
					
					// forceTir lets other code fire one click without the mouse. It is cleared at
					// once so it fires only once.
					if (Input.GetMouseButtonDown (0) || forceTir) {
						forceTir = false;
						bool ballsSwapped=false;
					if(canshoot==false){
							//instance Touch Fx
							Instantiate (Resources.Load ("gameFX/touch"), new Vector3 ((Input.mousePosition.x / Screen.width - 0.5f) * 200 * Screen.width / Screen.height, (Input.mousePosition.y / Screen.height - 0.5f) * 200, 0), Quaternion.identity);
						}else{
							// Pixel offset of the click from the screen center. Within 65 pixels
							// it is taken as a tap on the shooter and swaps the two balls.
							Vector3 toTouchFromCenter=-new Vector3(Screen.width/2,Screen.height/2,0)+Input.mousePosition;
							if(toTouchFromCenter.magnitude< 65 /* Should be im front of shooter */ && shootedBall!=null && nextShootedBall!=null){
								//Swap Balls
								Vector3 tempPos=shootedBall.transform.position;
								Vector3 tempPos2=nextShootedBall.transform.position;
								GameObject tempGO=shootedBall;
								shootedBall=nextShootedBall;
								nextShootedBall=tempGO;
								shootedBall.transform.position=tempPos;
								nextShootedBall.transform.position=tempPos2;
								// After the swap the new current ball takes the shooter as its
								// parent. The other ball is detached, and ballsSwapped stops the
								// same click from also firing.
								shootedBall.transform.parent=nextShootedBall.transform.parent;	 
								nextShootedBall.transform.parent=null;
								ballsSwapped=true;
							}else{
								//Instantiate Touch FX
								Instantiate (Resources.Load ("gameFX/touch"), new Vector3 ((Input.mousePosition.x / Screen.width - 0.5f) * 200 * Screen.width / Screen.height, (Input.mousePosition.y / Screen.height - 0.5f) * 200, 0), Quaternion.identity);
							}
						}


						if (!ballsSwapped && shootedBall != null) {
							//Check that the ShootedBall is fully attached to the shooter (to prevent shoot if  arriving to fast)
							Vector3 ballPosToShooter = shootedBall.transform.position;
							// Fires only when the ball is back at its birth radius, allowing 0.1
							// of slack. A ball still moving into place can't be shot.
							if (ballPosToShooter.magnitude <= GameSettings.shootedBallBirthRadius + 0.1) {
								shootedBall.transform.parent = null;
								// While parented, the ball inherited the shooter's angle. After
								// detaching, only the difference between the mouse angle and the
								// shooter angle is applied about the origin.
								shootedBall.transform.RotateAround (Vector3.zero, new Vector3 (0, 0, -1), mouseRotation - onSceneShooter.transform.eulerAngles.z);
								shootedBall.GetComponent<ballBehavior>().shootedBallDirection = getMousePositionNormalizedVector () * GameSettings.shootedBallSpeed;
								mainAudioSource.PlayOneShot (soundShoot);
								Instantiate (Resources.Load ("gameFX/shoot1"), getMousePositionNormalizedVector () * 15, Quaternion.identity);
								Instantiate (Resources.Load ("gameFX/shoot2"), getMousePositionNormalizedVector () * 25, Quaternion.identity);
								Instantiate (Resources.Load ("gameFX/shoot4"), Vector3.zero, Quaternion.identity);
								GameObject currentParticuleObject = Instantiate (Resources.Load ("gameFX/shoot3"), getMousePositionNormalizedVector () * 27, Quaternion.identity) as GameObject;
								// ParticleSystem startRotation takes radians, so the degree angle
								// is converted.
								currentParticuleObject.GetComponent<ParticleSystem> ().startRotation = (mouseRotation + 180) * Mathf.PI / 180;
								//If SHOOTED BALL IS CHELATOR
								if (shootedBall.name.Contains ("Med")) {
									//Magnetic Motion
									GameObject FXMagnetMotion = Instantiate (Resources.Load ("gameFX/chelatingMotion"), shootedBall.transform.position, Quaternion.identity) as GameObject;
									// FX are kept in the ball's attachedFX and parented to it, so
									// they follow the shot.
									shootedBall.GetComponent<ballBehavior>().attachedFX.Add(FXMagnetMotion);
									FXMagnetMotion.transform.parent = shootedBall.transform;
									FXMagnetMotion.GetComponent<ParticleSystem> ().Play ();
								} else {
									//Regular Motion
									GameObject currentMotionParticuleObject = Instantiate (Resources.Load ("gameFX/motion"), new Vector3 (7, 0, 45), Quaternion.identity) as GameObject;
									currentMotionParticuleObject.transform.RotateAround (Vector3.zero, new Vector3 (0, 0, -1), mouseRotation);
									shootedBall.GetComponent<ballBehavior>().attachedFX.Add(currentMotionParticuleObject);
									currentMotionParticuleObject.transform.parent = shootedBall.transform;
									currentMotionParticuleObject.GetComponent<ParticleSystem> ().startRotation = mouseRotation * Mathf.PI / 180;
									currentMotionParticuleObject.GetComponent<ParticleSystem> ().Play ();
									GameObject currentMotionParticuleObject2 = Instantiate (Resources.Load ("gameFX/motion_2"), new Vector3 (7, 0, 45), Quaternion.identity) as GameObject;
									currentMotionParticuleObject2.transform.RotateAround (Vector3.zero, new Vector3 (0, 0, -1), mouseRotation);
									shootedBall.GetComponent<ballBehavior>().attachedFX.Add(currentMotionParticuleObject2);
									currentMotionParticuleObject2.transform.parent = shootedBall.transform;
									currentMotionParticuleObject2.GetComponent<ParticleSystem> ().startRotation = mouseRotation * Mathf.PI / 180;
									currentMotionParticuleObject2.GetComponent<ParticleSystem> ().Play ();
								}
							}
						}
					} 
			}


			//Provide a next shooter ball while balls remain
			if (nextShootedBall == null && onBoardBallPopulation.Count + inQueueBallColors.Count > 0) {
					// A next ball is created only while balls remain on the board or in the queue.
					nextShootedBall = instantiateNewShooterBall ();
			}

			//Check that the shootedBall is inside his start position To reload a new shootedBall if he doesnt
			if (shootedBall == null || shootedBall.transform.position.magnitude >= GameSettings.shootedBallBirthRadius + GameUtils.getBallSpacing (shootedBall, shootedBall) * GameSettings.LevelSettings.trajectoryGranulometry) {
					if (nextShootedBall != null) {
						shootedBall = nextShootedBall;
						nextShootedBall = instantiateNewShooterBall ();
						shootedBall.transform.position = new Vector3 (GameSettings.shootedBallBirthRadius, 0, 0);
						shootedBall.transform.RotateAround (Vector3.zero, new Vector3 (0, 0, -1), onSceneShooter.transform.eulerAngles.z);
						shootedBall.transform.parent = onSceneShooter.transform;
						shootedBall.GetComponent<ballBehavior>().shootedBallDirection = Vector3.zero;
						shootedBall.renderer.enabled = true;
				}
			}
				


			if (onBoardBallPopulation.Count > 0) {
					// Counts only the frames in which balls are on the board.
					frameNumber++;
			}

			onSceneShooter.GetComponent<shooterBehavior>().shooterRotation=mouseRotation;
		}
	}

	public static void insertBall(GameObject ballToInsert,int range){
		// range must be at least 1, because the new ball copies the spline position of the ball
		// before it and takes its ideal position from the trajectory point at that index.
		onBoardBallPopulation.Insert (range, ballToInsert);
		onBoardBallPopulation [range].GetComponent<ballBehavior>().positionOnSpline = onBoardBallPopulation [range - 1].GetComponent<ballBehavior>().positionOnSpline;
		onBoardBallPopulation [range].GetComponent<ballBehavior>().idealPosition = TrajectoryHandler.trajectoryPoints [onBoardBallPopulation [range].GetComponent<ballBehavior>().positionOnSpline];
		// checkBlock runs before the renumbering. When it explodes a chain it also renumbers, so
		// the call on the next line then finds nothing to change.
		checkBlock (range, true);
		updateOnBoardIds ();
	}


	public void OnGUI(){
		GUIText textScoreGUIGo=GameObject.Find("score_fr").guiText;
		// "D6" pads the score to six digits.
		textScoreGUIGo.text=GameSettings.globalScore.ToString("D6");
		if(baseScoreFontSize<0){baseScoreFontSize=textScoreGUIGo.fontSize;}
		// The first call records the designed font size, which is then scaled by screen height
		// over 768 in integer arithmetic. Example: base 40 at a height of 1080 gives 56.
		textScoreGUIGo.fontSize=baseScoreFontSize*Screen.height/768;
	}

	public static void chelatingHitPhosphore(int range){
		//Chelators are supposed to destroy at least a phosphore and multiple ones if theyre consecutive
		if(range<onBoardBallPopulation.Count && onBoardBallPopulation[range].name.Contains("Phosphore")){
			int numberOfInvolvedBalls=1;
			int i=1;

			//Get How many Phosphore Contiguous +col
			if(range<onBoardBallPopulation.Count-1){
				// i counts forward over contiguous "Phosphore" balls while each gap to its
				// predecessor is under 5. k does the same backward. The run then spans range-k+1
				// to range+i-1, which is i+k-1 balls.
				while(
					onBoardBallPopulation[range+i].name.Contains("Phosphore") 
					&& GameUtils.getBallsRelative(range+i-1,range+i)<5
					){
					i++;
					numberOfInvolvedBalls++;
					if(range+i==onBoardBallPopulation.Count){break;}
				}
			}
			//Get How many Phosphore Contiguous -col
			int k=1;
			if(range>0){
				while(
					onBoardBallPopulation[range-k].name.Contains("Phosphore")
					&& GameUtils.getBallsRelative(range-k+1,range-k)<5)
				{k++;numberOfInvolvedBalls++;if(range-k<0){break;}
				}
			}


			// The first ball after the removed run is marked not connected. Update then reattaches
			// it on contact and runs checkBlock on it.
			if(range+i<onBoardBallPopulation.Count){onBoardBallPopulation[range+i].GetComponent<ballBehavior>().isConnectedToNextOne=false;}

			mainAudioSource.PlayOneShot(soundPhosphoreExplosion);


			// Example: hit at 5 with "Phosphore" balls at 4 to 7 gives i=3 and k=2, so indices 4
			// to 7 and 4 balls. Each ball's FX delay grows with its distance from the hit.
			for(int x=range-k+1;x<=range+i-1;x++){
			
				GameSettings.phosEliminated++;
				GameSettings.globalScore+=GameSettings.pointsByPhos;
				GameSettings.scoreByBall[3]+=GameSettings.pointsByPhos;
				GameObject currentGO=Instantiate (Resources.Load ("GameFX/phosExplosion1"), onBoardBallPopulation [x].transform.position,Quaternion.identity)as GameObject;
				currentGO.GetComponent<ParticleSystem>().startDelay=Mathf.Abs(range-x);
				currentGO=Instantiate (Resources.Load ("GameFX/phosExplosion2"), onBoardBallPopulation [x].transform.position,Quaternion.identity)as GameObject;
				currentGO.GetComponent<ParticleSystem>().startDelay=Mathf.Abs(range-x);
				currentGO=Instantiate (Resources.Load ("GameFX/FX_500pts"), onBoardBallPopulation [x].transform.position,Quaternion.identity)as GameObject;
				Destroy(onBoardBallPopulation[x]);

			}

				// Removal comes after the loop, so the indices used inside it stay valid.
				onBoardBallPopulation.RemoveRange(range-k+1,numberOfInvolvedBalls);
				updateOnBoardIds();	

			}
		}

	public static bool checkBlock(int range, bool hasBallBeenInserted){

		bool hasExploded=false; 

		//no need to check before 3 balls on spline
		int right = 0;
		int left = 0;
		
		// No check with 2 or fewer balls, for a "Phosphore" ball, or when the ball's z is 1 or
		// more.
		if(onBoardBallPopulation.Count > 2 && !onBoardBallPopulation[range].name.Contains("Phosphore")){
			
			//check wheteher there is block connections
			//rechercher un block
			if(  onBoardBallPopulation[range].transform.position.z<1 ){
				//test droite /gauche 
				
				//right
				
				int type=onBoardBallPopulation[range].GetComponent<ballBehavior>().type;
				// right counts the following balls of the same type. The flag on a ball is treated
				// as its link to the ball before it, both here and in the left loop.
				while (range + right < onBoardBallPopulation.Count-1 && (onBoardBallPopulation[range+right+1].GetComponent<ballBehavior>().type == type 
				                                                                      &&
				                                                                      onBoardBallPopulation[range+right+1].GetComponent<ballBehavior>().isConnectedToNextOne)){
					right+=1;
				}//Gets number of piled ball possible with highlight
				
				//left
				while  (range - left > 0 && (onBoardBallPopulation[range-left-1].GetComponent<ballBehavior>().type == type 
				                                            &&
				                                            onBoardBallPopulation[range-left].GetComponent<ballBehavior>().isConnectedToNextOne) ) {
					left+=1;
				} //gets number of piled ball possible on the same ball type
				//check if block and if connected chain is bigger than minimalblock length
				
				if (hasBallBeenInserted || left>0 ){
					//if ball positioned Is not empty attach to trajectory and rearrange motion
					if (  (right+left+1) >=GameSettings.boardBallsMinChainLength[onBoardBallPopulation[range].GetComponent<ballBehavior>().type]  ) {
						//destruction of board   
						hasExploded=true;
						explodedBlockNumber++;
						mainAudioSource.PlayOneShot(soundRegularExplosion);


						// Example: a 5-ball chain scores scoreBasicChain plus 2 times
						// scoreBonusPerBall. The same amount goes to that type's entry in
						// scoreByBall.
						int score=GameSettings.scoreBasicChain+((right + left + 1)-3)* GameSettings.scoreBonusPerBall ;
						GameSettings.globalScore += score;
						GameSettings.scoreByBall [(type)] += score; //to get all the balls by points
						for (int i = range - left; i <= range + right; i++) {
							GameObject currentGO=Instantiate (Resources.Load ("GameFX/explosion"), onBoardBallPopulation [i].transform.position, Quaternion.identity) as GameObject;

							currentGO.GetComponent<ParticleSystem>().startDelay=Mathf.Abs(range-i);

							currentGO=Instantiate (Resources.Load ("GameFX/FX_100pts"), onBoardBallPopulation [i].transform.position, Quaternion.identity)as GameObject;			
							Destroy (onBoardBallPopulation [i]);
						}

						if(range+right+1<onBoardBallPopulation.Count){
							// The ball after the removed chain is marked not connected, so the gap
							// closes and it is checked again on contact.
							onBoardBallPopulation[range+right+1].GetComponent<ballBehavior>().isConnectedToNextOne=false;
						}

						onBoardBallPopulation.RemoveRange (range - left, left + right + 1);
						
						updateOnBoardIds ();			
					}
				}
				
			}

		}
		if (!hasExploded) {
			// The touch sound plays only for an insertion that did not explode.
			if(hasBallBeenInserted){
				mainAudioSource.PlayOneShot(soundTouch);
			}
		}

		return hasExploded;
	}	

	/// <summary>
	/// Sets onBoardId to the current list index, which has to be redone after any change to the
	/// list.
	/// </summary>
	public static void updateOnBoardIds(){
		for(int i=0;i<onBoardBallPopulation.Count;i++){
			onBoardBallPopulation[i].GetComponent<ballBehavior>().onBoardId=i;
		}
	}	
	
	GameObject instantiateNewBoardBall(){
		

	// Pops the front of the queue. Update calls this only while the queue is not empty.
	int nextColor=inQueueBallColors[0];

			
	inQueueBallColors.RemoveAt (0);
		
		
			GameObject ball;
			ball=Instantiate(Resources.Load("Balls/"+GameSettings.boardBallModelsNames[nextColor]), Vector3.zero, Quaternion.identity) as GameObject;
			ball.GetComponent<ballBehavior>().type=nextColor;
			ball.GetComponent<ballBehavior>().hasBeenShooted=false;
			return ball;
		}

	/// <summary>
	/// A type counts as present when it is on the board or still in the queue.
	/// </summary>
	private bool isBallTypePresentOnBoard(int type){
		for (int i=0;i<onBoardBallPopulation.Count;i++){
			if(onBoardBallPopulation[i].GetComponent<ballBehavior>().type==type){
				return true;
			}
		}
		for(int i=0;i<inQueueBallColors.Count;i++){
			if(inQueueBallColors[i]==type){
				return true;
			}
		}
		return false;
	}
		
	GameObject instantiateNewShooterBall(){
		return instantiateNewShooterBall(-1);
	}

	GameObject instantiateNewShooterBall(int ballType){
		// In the tutorial, the state forces type 0 or type 1. Those forced types skip the random
		// pick and the presence check.
		if(GameSettings.levelChosedId==0){
			switch(tutorialBehaviors.state){
			case TUTORIAL_STATE.INTRO:
			case TUTORIAL_STATE.SCREEN_1:ballType=0;break;
			case TUTORIAL_STATE.AFTER_1:
			case TUTORIAL_STATE.SCREEN_2:ballType=1;break;
			default: ballType=-1;break;
			}
		}
		shootedBallNumber ++;
		if(ballType==-1){
		ballType=Random.Range(0,GameSettings.shooterBallModelsNames.Count);
			if(onBoardBallPopulation.Count+inQueueBallColors.Count>0){
				// Before 3 explosions, a "Med" pick is moved to the next model.
				if(GameSettings.shooterBallModelsNames[ballType].Contains("Med") &&  explodedBlockNumber<3){
					ballType=(ballType+1)%GameSettings.shooterBallModelsNames.Count;
				}
				bool medSkipped=false;
				// Steps forward until the type exists on the board or in the queue. Inside this
				// loop a "Med" model is skipped once at most, so it can still be chosen when only
				// its match remains.
				while(!isBallTypePresentOnBoard(ballType)){
					ballType=(ballType+1)%GameSettings.shooterBallModelsNames.Count;
					//Skipped once only: when phosphore alone is left, the chelator is the ball to load
					if(GameSettings.shooterBallModelsNames[ballType].Contains("Med") &&  explodedBlockNumber<3 && !medSkipped){
						ballType=(ballType+1)%GameSettings.shooterBallModelsNames.Count;
						medSkipped=true;
					}
				}
			}
		}

		GameObject ball;
		ball = Instantiate(Resources.Load("Balls/"+GameSettings.shooterBallModelsNames[ballType]), Vector3.zero, new Quaternion(0,0,0,0)) as GameObject;
		ball.GetComponent<ballBehavior>().type=ballType;
		ball.GetComponent<ballBehavior>().hasBeenShooted=true;
		ball.GetComponent<ballBehavior>().isConnectedToNextOne=true;

		return ball;
		}

	Vector3 getMousePositionNormalizedVector(){
		// Unit vector from the screen center to the mouse in pixels.
		return (Input.mousePosition - new Vector3 (Camera.main.pixelWidth/2, Camera.main.pixelHeight/2, 0)).normalized;
	}

	float getMouseRotation (){
		Vector3 v = getMousePositionNormalizedVector ();
		// Gives an angle in degrees measured clockwise from +x, in the range -90 to 270. Examples:
		// right (1,0) gives 0, lower right gives 45, upper right gives -45, and upper left gives
		// 225.
		float a = - Mathf.Atan (v.y / v.x) * 180 / Mathf.PI;
		if (v.x > 0) {
			return a;
		} else {
			return a + 180;
		}
		


	}

}
