using System.Collections.Generic;
using UnityEngine;
using Xunit;

// JOBS.md 7 to 10 and 15: playing a level, and the rules that the board rests on.
public class LevelTests
{
	/// <summary>
	/// The board's own static list, so clearing or adding here changes the live chain.
	/// </summary>
	static List<GameObject> Chain { get { return boardBehavior.onBoardBallPopulation; } }
	static ballBehavior Ball(GameObject ball) { return ball.GetComponent<ballBehavior>(); }

	static GameObject NewBall(int type)
	{
		GameObject ball = Object.Instantiate(Resources.Load("Balls/" + GameSettings.boardBallModelsNames[type])) as GameObject;
		Ball(ball).type = type;
		return ball;
	}

	// the level's chain replaced by balls of these colours, touching, with nothing left to come
	static void SetChain(params int[] types)
	{
		boardBehavior board = Camera.main.GetComponent<boardBehavior>();
		Object.Destroy(board.newBall);
		board.newBall = null;
		foreach (GameObject ball in Chain) Object.Destroy(ball);
		Chain.Clear();
		// With the queue empty, nothing else enters the chain after the set balls.
		boardBehavior.inQueueBallColors.Clear();
		for (int i = 0; i < types.Length; i++)
		{
			GameObject ball = NewBall(types[i]);
			// Front ball first, each one 50 points further back, so neighbours touch: five balls
			// sit at 3000, 2950, 2900, 2850 and 2800.
			Ball(ball).positionOnSpline = 3000 - 50 * i;
			// The transform is put on the same trajectory point, so the drawn place and the spline
			// index agree from the first frame.
			ball.transform.position = TrajectoryHandler.trajectoryPoints[3000 - 50 * i];
			Chain.Add(ball);
		}
		// Ids are refreshed only once the list is fully rebuilt.
		boardBehavior.updateOnBoardIds();
	}

	[Fact]
	public void ChainComesInAndShotsJoinItUntilTheWormholeSwallowsItAndTheGameIsOver()
	{
		// Level 2 runs first so that level 1 must start over from a board left with balls still
		// queued.
		Play.Level(2);
		Play.Run("frames 5");
		Play.Level(1); // level 2 left with balls still to come
		Play.Run("frames 5");
		// The +1 is one ball held outside both the queue and the chain.
		Assert.InRange(boardBehavior.inQueueBallColors.Count + Chain.Count + 1, 24, 27); // its 20 to 23 nutriments and 4 phosphorus
		Assert.Equal(20, GameSettings.getMotionSpeed());
		Play.Run("frames 55");
		Vector3 target = Chain[Chain.Count / 2].transform.position;
		Play.Aim(target);
		Play.Run("frames 5");
		// Atan only covers -90 to 90 degrees, so a target on the left gets 180 more: (-1, 1) gives
		// 45 + 180 = 225.
		float pointed = -Mathf.Atan(target.y / target.x) * 180 / Mathf.PI + (target.x > 0 ? 0 : 180);
		// The angle is brought into 0 to 360 like eulerAngles and compared to one decimal place.
		Assert.Equal((pointed + 360) % 360, GameObject.Find("CentreMedical").transform.eulerAngles.z, 1);
		GameObject shot = boardBehavior.shootedBall;
		Play.Run("click", "frames 1");
		// One frame after the click, the shot lies along the line from the centre to the target.
		Assert.Equal(0, Vector3.Distance(shot.transform.position.normalized, target.normalized), 1);
		Play.Run("frames 60");
		// Unity's == also holds for a destroyed object, so an exploded shot counts here.
		Assert.True(Chain.Contains(shot) || (shot == null && GameSettings.globalScore >= 1000));
		// The score shows six digits with leading zeros, 2000 as "002000".
		Assert.Contains("label " + GameSettings.globalScore.ToString("D6"), Play.Show());
		// 100 seconds at 60 frames a second, enough for the chain to reach the wormhole.
		Play.Run("frames 6000");
		Assert.True(ballBehavior.ballTyphooned);
		Assert.Equal("gameOver", Engine.SceneName);
		Assert.Contains("label 0  cm", Play.Show());
		Play.NoException();
	}

	[Fact]
	public void EffectsRunOnTheBoard()
	{
		Play.Level(2);
		Play.Run("frames 2");
		GameObject wormhole = GameObject.Find("Wormhole(Clone)"), satellite = GameObject.Find("satellite");
		Vector3 turned = wormhole.transform.eulerAngles, place = satellite.transform.position;
		// A click on open board spins the wormhole, moves the satellite and leaves a touch effect.
		Play.Aim(new Vector3(-100, -80, 0));
		Play.Run("click", "frames 1");
		GameObject touch = GameObject.Find("touch(Clone)");
		Assert.NotNull(touch);
		Play.Run("frames 10");
		Assert.NotEqual(turned, wormhole.transform.eulerAngles);
		Assert.NotEqual(place, satellite.transform.position);
		// The satellite moves but stays 20 from the centre.
		Assert.Equal(20, satellite.transform.position.magnitude, 2);
		Play.Run("frames 50");
		// Assert.Null would miss a destroyed object; Unity's == sees it.
		Assert.True(touch == null);
		Play.NoException();
	}

	[Fact]
	public void PauseStopsTheLevelWithoutShootingAndLeavesPausedTimeOut()
	{
		Play.Level(3);
		Play.Run("frames 100");
		float start = GameSettings.gameTime;
		GameObject loaded = boardBehavior.shootedBall;
		// Hovering the pause button stops shooting, so the click below only pauses.
		Assert.Contains("bouton_pause/playOver", Play.Run("over bouton_pause", "frames 1", "show"));
		Assert.False(boardBehavior.canshoot);
		Play.Run("click");
		Assert.True(boardBehavior.freeze);
		Assert.Contains("bouton_pause/pauseOver", Play.Show());
		// 600 frames are 10 seconds; the front ball must not move in that time.
		int front = Ball(Chain[0]).positionOnSpline;
		Play.Run("frames 600");
		Assert.Equal(front, Ball(Chain[0]).positionOnSpline);
		Play.Run("click", "frames 1");
		Assert.False(boardBehavior.freeze);
		Assert.InRange(GameSettings.gameTime - start, 9.9f, 10.2f); // the 10 s paused
		Assert.Equal(loaded, boardBehavior.shootedBall);
		// The loaded ball is still at its birth radius, so the pause clicks fired nothing.
		Assert.Equal(GameSettings.shootedBallBirthRadius, loaded.transform.position.magnitude, 1);
		// Moving the pointer off the button gives shooting back.
		Play.Run("mouse 100 100", "frames 1");
		Assert.True(boardBehavior.canshoot);
		Assert.True(Ball(Chain[0]).positionOnSpline > front);
		Play.NoException();
	}

	[Fact]
	public void TutorialStopsThreeTimesAndItsClickMeItemsShootItsFixedBalls()
	{
		Play.Level(0);
		// The tutorial has no pause button.
		Assert.Null(GameObject.Find("bouton_pause"));
		Play.Run("frames 700");
		// The tutorial's fixed chain, met at its first stop.
		int[] sequence = { 1, 1, 0, 2, 2, 3, 3, 3, 1, 1, 1 };
		Assert.Equal(sequence, Chain.ConvertAll(ball => Ball(ball).type).ToArray());
		Assert.True(boardBehavior.freeze);
		Assert.NotNull(GameObject.Find("tutorialHint"));
		Vector3 scale = GameObject.Find("tutorialGameItem1").transform.localScale;
		Play.Run("frames 3");
		// The item to click pulses in scale while the tutorial waits.
		Assert.NotEqual(scale, GameObject.Find("tutorialGameItem1").transform.localScale);
		Play.Click("tutorialGameItem1");
		Play.Run("frames 60");
		Assert.Equal(30000, GameSettings.globalScore);
		Assert.Null(GameObject.Find("tutorialHint"));
		Play.Run("frames 900");
		Assert.NotNull(GameObject.Find("tuto2"));
		Play.Click("tutorialGameItem2");
		Play.Run("frames 1200");
		// The phosphorus run is gone and one more 0 has joined the chain.
		Assert.Equal(new[] { 1, 1, 0, 0, 2, 2, 1, 1, 1 }, Chain.ConvertAll(ball => Ball(ball).type).ToArray());
		Assert.NotNull(GameObject.Find("tuto3"));
		Play.Click("tutorialGameItem3");
		Play.Run("frames 60");
		Assert.Equal(31000, GameSettings.globalScore);
		Play.Run("frames 3000");
		Assert.Equal("menu", Engine.SceneName);
		// Finishing the tutorial gives three stars and unlocks level 1.
		Assert.Equal(3, PlayerPrefs.GetInt("starsForLevel0"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastUnlockedLevelId"));
		Play.NoException();
	}

	/// <summary>
	/// Sets every static the game-over scene reads, then gives it one frame to draw.
	/// </summary>
	static string GameOver(int phos, float time, bool swallowed = false, int lang = 0)
	{
		Game.Lang = lang;
		GameSettings.levelChosedId = 1;
		GameSettings.phosEliminated = phos;
		GameSettings.scoreByBall = new List<int>(new[] { 1000, 2000, 3000, 20000 });
		GameSettings.gameTime = time;
		ballBehavior.ballTyphooned = swallowed;
		endLevelFXBehavior.extraPoints = 50;
		Game.Start("gameOver");
		return Play.Run("frames 1", "show");
	}

	[Fact]
	public void GameOverCountsThePointsAndStarsAndContinuesToTheEducationalPage()
	{
		Play.Start("gameOver");
		string screen = GameOver(4, 20);
		// Thousands are grouped with a space; the total is 40 000 + 6 000 + 1 500 + 7 000 = 54
		// 500, where the 50 cm left give 1 500.
		foreach (string label in new[] { "End of Meal 1", "4 / 4", "40 000 points", "6 000 points", "50  cm", "1 500 points", "00:20", "7 000 points", "54 500 points" })
			Assert.Contains(label + "\n", screen.Replace("\r", ""));
		Assert.Contains("object etoile_3_on", screen);
		Assert.Contains("object FX_score_parfait", screen);
		Assert.Equal(3, PlayerPrefs.GetInt("starsForLevel1"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastUnlockedLevelId"));
		// The score panel starts 200 below and slides to rest within 40 frames.
		Assert.InRange(GameObject.Find("Score").transform.localPosition.y, -200, -199);
		Play.Run("frames 40");
		Assert.Equal(Vector3.zero, GameObject.Find("Score").transform.localPosition);
		Play.ClickTo("bouton_continuer_gameover_off_en", "page_educationelle");
		Play.NoException();
	}

	[Fact]
	public void StarsGoByTheShareOfPhosphorusAndOnlyAPerfectLevelUnlocks()
	{
		Play.Start("gameOver");
		// Phosphorus eliminated out of four, and the stars it earns: 3 gives 2, 2 gives 1, 1 gives
		// none.
		int[,] cases = { { 3, 2 }, { 2, 1 }, { 1, 0 } };
		for (int i = 0; i < 3; i++)
		{
			// Cleared each round so the stars of the previous case do not carry over.
			PlayerPrefs.DeleteAll();
			string screen = GameOver(cases[i, 0], 100, true, 1);
			Assert.Contains("label Fin Du Repas 1", screen);
			for (int star = 1; star <= 3; star++) Assert.Equal(star <= cases[i, 1], screen.Contains("object etoile_" + star + "_on"));
			Assert.DoesNotContain("FX_score_parfait", screen);
			Assert.Equal(cases[i, 1], PlayerPrefs.GetInt("starsForLevel1"));
			Assert.Equal(0, PlayerPrefs.GetInt("lastUnlockedLevelId"));
			Assert.Contains("label 0  cm", screen);
		}
		// A long game still shows no negative figure.
		Assert.DoesNotContain("label -", GameOver(1, 100));
		// A worse result never lowers the stars already saved.
		PlayerPrefs.SetInt("starsForLevel1", 3);
		GameOver(1, 10);
		Assert.Equal(3, PlayerPrefs.GetInt("starsForLevel1"));
		Play.NoException();
	}

	[Fact]
	public void RunsOfThreeOrMoreExplodeAndTwoDoNot()
	{
		Play.Level(1);
		Play.Run("frames 2");
		SetChain(0, 1, 1, 1, 2);
		// The inserted ball makes a run of four 1s, which explodes for its colour's 2000.
		boardBehavior.insertBall(NewBall(1), 2);
		Assert.Equal(2000, GameSettings.globalScore);
		Assert.Equal(2000, GameSettings.scoreByBall[1]);
		Assert.Equal(new[] { 0, 2 }, Chain.ConvertAll(ball => Ball(ball).type).ToArray());
		Assert.False(Ball(Chain[1]).isConnectedToNextOne);
		SetChain(0, 1, 2);
		// Only two 1s together, so the chain just grows to four.
		boardBehavior.insertBall(NewBall(1), 2);
		Assert.Equal(4, Chain.Count);
		Assert.Equal(2000, GameSettings.globalScore);
		Play.NoException();
	}

	[Fact]
	public void ChelatorEliminatesTheTouchingPhosphorusRunOnly()
	{
		Play.Level(1);
		Play.Run("frames 2");
		SetChain(0, 3, 3, 3, 3, 1);
		// Pulling the fifth ball back leaves a gap, so only the three phosphorus touching the hit
		// one go, at 10000 each.
		Ball(Chain[4]).positionOnSpline -= 20;
		boardBehavior.chelatingHitPhosphore(2);
		Assert.Equal(3, GameSettings.phosEliminated);
		Assert.Equal(30000, GameSettings.globalScore);
		Assert.Equal(new[] { 0, 3, 1 }, Chain.ConvertAll(ball => Ball(ball).type).ToArray());
		// A hit on a non-phosphorus ball removes nothing.
		boardBehavior.chelatingHitPhosphore(0);
		Assert.Equal(3, Chain.Count);
		Play.NoException();
	}

	[Fact]
	public void OnlyColoursStillInPlayAreLoaded()
	{
		Play.Level(2);
		Play.Run("frames 2");
		SetChain(2, 2);
		// Two balls of one colour with a gap, so that colour alone is in play.
		Ball(Chain[1]).positionOnSpline -= 100;
		Play.Run("frames 3");
		Assert.Equal(2, Ball(boardBehavior.shootedBall).type);
		Assert.Equal(2, Ball(boardBehavior.nextShootedBall).type);
		SetChain(3, 3); // phosphorus alone, before three explosions: the chelator is loaded
		// Run on a task with a 5 second limit, so a search that never finds a colour fails the
		// test instead of hanging it.
		Assert.True(System.Threading.Tasks.Task.Run(() => Play.Run("frames 3")).Wait(5000));
		Assert.Equal(3, Ball(boardBehavior.shootedBall).type);
		Play.NoException();
	}

	[Fact]
	public void ChainSlowsAsItAdvances()
	{
		Play.Level(1);
		Play.Run("frames 2");
		int third = TrajectoryHandler.trajectoryPoints.Count / 3;
		int[] speeds = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// The front ball is put at 0, at a sixth and at a third of the path.
			Ball(Chain[0]).positionOnSpline = third * i / 2;
			speeds[i] = GameSettings.getMotionSpeed();
		}
		Assert.Equal(new[] { 20, 14, 3 }, speeds);
	}

	[Fact]
	public void TrajectoryPointsAreEvenlySpacedToTheWormhole()
	{
		Play.Level(3);
		List<Vector3> points = TrajectoryHandler.trajectoryPoints;
		// Up to the wormhole the points are 0.2 apart; points past it go deep in z.
		for (int i = 1; i <= TrajectoryHandler.lastTrajectoryPosition; i++)
			Assert.InRange(Vector3.Distance(points[i - 1], points[i]), 0.19f, 0.2001f);
		Assert.True(points[points.Count - 1].z > 100);
		Assert.Equal(TrajectoryHandler.centerPoint, GameObject.Find("Wormhole(Clone)").transform.position);
		// The last point lies 0.01 from the first.
		TrajectoryHandler.splinePoints = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 10, 0), new Vector3(0, 0.01f, 0) };
		TrajectoryHandler.deleteUselessSplinePoints(); // a closed path: its last point on its first
		Assert.Equal(3, TrajectoryHandler.splinePoints.Count);
	}

	[Fact]
	public void ClearedChainRunsTheEndEffectAndCountsTheLine()
	{
		Play.Level(1);
		Play.Run("frames 2");
		SetChain(1, 1);
		// The third 1 clears the whole chain.
		boardBehavior.insertBall(NewBall(1), 1);
		Play.Run("frames 2");
		Assert.NotNull(GameObject.Find("FX_end_Level(Clone)"));
		Play.Run("frames 200");
		Assert.Equal("gameOver", Engine.SceneName);
		Assert.True(endLevelFXBehavior.extraPoints > 0);
		// The line left over is counted in cm on the game-over screen.
		Assert.Contains("label " + endLevelFXBehavior.extraPoints + "  cm", Play.Show());
		Play.NoException();
	}
}
