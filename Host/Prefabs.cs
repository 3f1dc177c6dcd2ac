// The host's prefabs, level data and play scenes: what the playground and gameOver scenes hold and what their scripts load.
using System;
using UnityEngine;

public static partial class Game
{
	/// <summary>
	/// One entry per level path; Path takes one point per degree, so level 0 gets 23 + 540 + 1 =
	/// 564 points and level 3 gets 23 + 720 + 1 = 744. Levels asks for paths/level0 to level3, so
	/// all four must be registered.
	/// </summary>
	static readonly float[] Turns = { 1.5f, 1.6f, 1.8f, 2f };

	// level 0 the tutorial, then levels of growing length and phosphorus count
	static LevelSettings[] Levels()
	{
		// Levels 1 to 3 get 10 + 10i queued balls and 2 + 2i phosphorus balls, so level 1 has 20
		// and 4 and level 3 has 40 and 8; level 0 is fixed at 8 and 3.
		LevelSettings[] levels = new LevelSettings[4];
		for (int i = 0; i < levels.Length; i++)
			levels[i] = new LevelSettings
			{
				tutorialEnabled = i == 0,
				inQueueBallNumber = i == 0 ? 8 : 10 + 10 * i,
				levelPhosBallsNumber = i == 0 ? 3 : 2 + 2 * i,
				scoreLevelPhosBallsNumber = i == 0 ? 3 : 2 + 2 * i,
				splineToLoad = "paths/level" + i,
				visualPathName = "visuals/level" + i,
			};
		return levels;
	}

	// enters from the left, off screen, then winds clockwise around the shooter into the wormhole
	static Vector3[] Path(float turns)
	{
		// The entry points run from x = -240 to -130 in 5-unit steps and Spiral(0) is (-125, 0),
		// so the straight run meets the spiral at the same step; steps + 1 spiral points include
		// the spiral's end.
		int entry = 23, steps = (int)(360 * turns);
		Vector3[] points = new Vector3[entry + steps + 1];
		for (int i = 0; i < entry; i++) points[i] = new Vector3(-240 + 5 * i, 0, 0);
		for (int i = 0; i <= steps; i++) points[entry + i] = Spiral(i);
		return points;
	}

	// the spiral's point i degrees after its start on the left
	static Vector3 Spiral(float i)
	{
		// The angle falls from 180 degrees, so the point runs clockwise from the left while the x
		// and y radii lose 40 and 27 per turn: i = 360 gives (-85, 0), and i = 540, level 0's end,
		// gives (65, 0).
		float shrink = i / 360, angle = (180 - i) * Mathf.PI / 180;
		return new Vector3((125 - 40 * shrink) * (float)Math.Cos(angle), (90 - 27 * shrink) * (float)Math.Sin(angle), 0);
	}

	static void RegisterPrefabs()
	{
		foreach (string colour in new[] { "Red", "Blue", "Green", "Phosphore", "Med" })
		{
			GameObject ball = Obj("originalBall-" + colour, 0, 0, 0, 10, 10);
			ball.transform.localScale = Vector3.one * 10; // two touching balls stand 10 apart, as GameUtils.getBallSpacing spaces them
			ball.AddComponent<SphereCollider>().isTrigger = true;
			ball.AddComponent<ballBehavior>();
			Resources.Register("Balls/originalBall-" + colour, ball);
		}
		for (int i = 0; i <= 3; i++)
		{
			// All levels share the same two placeholder images; only the off button gets a
			// collider and can be clicked.
			Resources.Register("menuElements/level" + i + "Button_off", Obj("levelButton_off", 0, 0, 0, 55, 42, true));
			Resources.Register("menuElements/level" + i + "Button_on", Obj("levelButton_on", 0, 0, 0, 55, 42));
		}
		Resources.Register("menuElements/levelLocked", Obj("levelLocked", 0, 0, 0, 55, 42));
		GameObject side = Empty("levelButtonSideItem", 0, 0, 0);
		Obj("etoile", -15, -15, -12, 8, 8, false, side);
		Obj("etoile_2", 0, -15, -12, 8, 8, false, side);
		Obj("etoile_3", 15, -15, -12, 8, 8, false, side);
		Resources.Register("menuElements/levelButtonSideItem", side);
		foreach (string fx in new[] { "touch", "shoot1", "shoot2", "shoot3", "shoot4", "chelatingMotion", "motion", "motion_2", "impact", "FX_end_Level", "explosion", "FX_100pts", "phosExplosion1", "phosExplosion2", "FX_500pts" })
		{
			GameObject effect = Obj(fx, 0, 0, -1, 10, 10);
			// The effect counts as alive for its duration: 600 seconds for the end-of-level effect
			// and 1 second for every other one.
			effect.AddComponent<ParticleSystem>().duration = fx == "FX_end_Level" ? 600 : 1;
			effect.AddComponent<FXAutoDestroy>();
			if (fx == "FX_end_Level") effect.AddComponent<endLevelFXBehavior>();
			Resources.Register("gameFX/" + fx, effect);
		}
		GameObject wormhole = Obj("Wormhole", 0, 0, 5, 30, 30);
		wormhole.AddComponent<autoRotateBehavior>();
		Resources.Register("gameElements/Wormhole", wormhole);
		Resources.Register("gameElements/tutorialGameItem", Tutorial());
		for (int i = 0; i < Turns.Length; i++)
		{
			GameObject path = Obj("path" + i, 0, 0, 0, 1, 1);
			path.AddComponent<MeshFilter>().mesh = new Mesh { vertices = Path(Turns[i]) };
			Resources.Register("paths/level" + i, path);
			Resources.Register("visuals/level" + i, Obj("visual" + i, 0, 0, 0, 266, 200));
		}
	}

	// The board turns this prefab by (0, 180, -90): a child's local (x, y, z) stands at world (-y, -x, -z).
	static GameObject TutorialObj(string name, float x, float y, float z, float size, bool clickable, GameObject parent)
	{
		// Swapping and negating x and y and negating z undoes the board's turn, so world (79.3,
		// 55.5, -30) is stored as local (-55.5, -79.3, 30).
		return Obj(name, -y, -x, -z, size, size, clickable, parent);
	}

	static GameObject Tutorial()
	{
		GameObject item = Empty("tutorialGameItem", 0, 0, 0);
		GameObject elements = Empty("TutoElements", 0, 0, 0, item);
		elements.AddComponent<tutorialBehaviors>();
		// where on level 0's path the board stops, and where a shot at the shown angle meets the chain then
		float[,] stops = { { 179, 79.3f, 55.5f }, { 228, 83.2f, -42.4f }, { 458, -0.5f, 56.3f } };
		// stops[i - 1, 0] is a distance in degrees from the spiral's start, and Spiral turns 179
		// into about (105.1, 1.3) for the first trigger. The triggers hang under the item, while
		// each screen's images go under TutoElements.
		for (int i = 1; i <= 3; i++)
		{
			GameObject screen = Empty("tuto" + i, 0, 0, 0, elements);
			TutorialObj("cache_tuto_tuto" + i, 0, 0, -20, 120, false, screen);
			TutorialObj("tutorialGameItem" + i, stops[i - 1, 1], stops[i - 1, 2], -30, 16, true, screen).AddComponent<ScalingEffectBehavior>();
			Vector3 stop = Spiral(stops[i - 1, 0]);
			GameObject trigger = TutorialObj("tutoTrigger" + i, stop.x, stop.y, 0, 4, false, item);
			// The trigger is hidden, and its sphere has radius 0.5 times its size of 4, which is
			// 2.
			trigger.renderer.enabled = false;
			trigger.AddComponent<SphereCollider>().isTrigger = true;
			trigger.AddComponent<tutoTriggerBehavior>();
		}
		TutorialObj("export_tuto_tuto", 0, -85, -20, 40, false, item);
		TutorialObj("tutorialHint", 0, 0, -15, 8, false, item).AddComponent<tutorialButtonBehavior>();
		return item;
	}

	static void Playground()
	{
		Obj("CentreMedical", 0, 0, 0, 20, 20).AddComponent<shooterBehavior>();
		MainCamera().AddComponent<boardBehavior>();
		GameObject score = Empty("score_fr", -120, 90, 0);
		score.AddComponent<GUIText>().fontSize = 24;
		GameObject pause = Empty("bouton_pause", 115, 85, -50);
		pause.transform.localScale = new Vector3(20, 20, 1);
		pause.AddComponent<MeshCollider>();
		ButtonBehavior play = pause.AddComponent<ButtonBehavior>();
		play.enabled = false; // PauseButtonBehavior updates it
		play.button = Obj("play", 115, 85, -50, 20, 20);
		play.buttonOver = Obj("playOver", 115, 85, -50, 20, 20);
		play.buttonClicked = Obj("playClicked", 115, 85, -50, 20, 20);
		PauseButtonBehavior pauseButton = pause.AddComponent<PauseButtonBehavior>();
		pauseButton.play = play;
		// behind the play images, which hide them
		pauseButton.pause = Obj("pause", 115, 85, -49, 20, 20);
		pauseButton.pauseOver = Obj("pauseOver", 115, 85, -49, 20, 20);
		pauseButton.pauseClicked = Obj("pauseClicked", 115, 85, -49, 20, 20);
		foreach (GameObject image in new[] { play.button, play.buttonOver, play.buttonClicked, pauseButton.pause, pauseButton.pauseOver, pauseButton.pauseClicked })
		{
			// The parent setter keeps world placement, so each image ends with local scale (1, 1,
			// 1). Play images sit at local (0, 0, 0) and pause images at (0, 0, 1), one unit
			// farther from the camera.
			image.transform.parent = pause.transform;
			image.renderer.enabled = image == play.button;
		}
		Obj("satellite", 20, 0, 0, 5, 5).AddComponent<gameObjectAnimator>();
	}

	static void GameOver()
	{
		MainCamera().AddComponent<GameOverSceneBehavior>();
		Obj("fond_fin du niveau", 0, 0, 10, 266, 200);
		GameObject score = Empty("Score", 0, 0, 0);
		MovingBehavior slide = score.AddComponent<MovingBehavior>();
		slide.position_init = new Vector3(0, -200, 0);
		slide.position_final = Vector3.zero;
		string[] lines = { "phos", "phosScore", "nutriScore", "line", "lineScore", "time", "timeScore", "finalScore" };
		// Even lines go in a column at x 300 and odd lines at x 550, with y growing by 40 per
		// line, so phosScore, at i = 1, gets (550, 290).
		for (int i = 0; i < lines.Length; i++)
			Empty(lines[i], 0, 0, 0, score).AddComponent<myGUIText>().positionRect = new Rect(300 + 250 * (i % 2 == 0 ? 0 : 1), 250 + 40 * i, 240, 40);
		Empty("textTitle", 0, 0, 0).AddComponent<myGUIText>().positionRect = new Rect(350, 150, 300, 50);
		for (int i = 1; i <= 3; i++) Obj("etoile_" + i + "_on", -60 + 30 * i, 60, 0, 20, 20);
		Obj("FX_score_parfait", 30, 60, -1, 100, 30);
		GameObject next = Obj(L("bouton_continuer_gameover_off_"), 100, -80, 0, 50, 25, true);
		next.AddComponent<ButtonBehavior>().button = next;
	}
}
