// The host's scenes, built in code with the objects, components and inspector values that each scene's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Game
{
	/// <summary>
	/// The keys are the names that Setup's BuildScene hook is asked to build, and an unknown name
	/// throws KeyNotFoundException from the indexer there. Each entry builds a new camera and new
	/// objects.
	/// </summary>
	static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
	{
		{ "page_logo", PageLogo },
		{ "preintro", () => {
			MainCamera(true, -0.7f).AddComponent<preIntroSceneBehavior>(); // its script leaves the fading in to the scene
			Obj("txt_intro", 0, 10, 10, 240, 150);
			// The clickable button sits at z -1, one unit nearer the camera than its over image at
			// z 0.
			Obj("bouton_suivant", 100, -80, -1, 40, 20, true);
			Obj("bouton_suivant_over", 100, -80, 0, 40, 20);
		} },
		{ "page_mission_principale", PageMission },
		{ "intro", () => {
			MainCamera().AddComponent<introSceneBehavior>();
			Obj("fond_nouvelle_partie", 0, 0, 10, 266, 200);
			// L appends the language initials, so each language gets its own placeholder name.
			Obj(L("bouton_nouvelle_partie_"), 0, 20, 0, 100, 30, true);
			Obj(L("bouton_reprendre_partie_"), 0, -30, 0, 100, 30, true);
		} },
		{ "menu", () => {
			MainCamera().AddComponent<MainMenuSceneBehavior>();
			Obj("selection_repas_txt", 0, 80, 10, 200, 30);
		} },
		{ "transition", () => {
			MainCamera().AddComponent<transitionSceneBehavior>();
			Obj("repas", 0, 10, 10, 200, 150);
			// This spells out the same name that L would build.
			Obj("bouton_menu_retour_" + GameUtils.GetLangInitials() + "_off", -90, -80, 0, 50, 25, true);
			Obj("bouton_menu_ok_off", 90, -80, 0, 50, 25, true);
		} },
		{ "page_educationelle", () => {
			MainCamera().AddComponent<page_educationelleBehavior>();
			Obj("page_educationnelle_text", 0, 10, 10, 240, 150);
			Obj(L("bouton_suivant_on_"), 100, -80, -1, 40, 20, true);
			Obj(L("bouton_suivant_off_"), 100, -80, 0, 40, 20);
		} },
		{ "resetPlayersPrefs", () => MainCamera().AddComponent<resetPlayersPrefsSceneBehavior>() },
		{ "page_tuto", PageTuto },
		{ "playground", Playground },
		{ "gameOver", GameOver },
	};

	/// <summary>
	/// The command-line Lang, DebugMode and Warp are copied into the inspector fields, and the
	/// default Warp of -1 leaves the warp cheat off. The 3 by 3 logo squares are 18 units wide at a
	/// 20-unit pitch under a parent at (-20, -20), so they cover world x and y from -20 to 20 and
	/// square-2-1 stands at (20, 0).
	/// </summary>
	static void PageLogo()
	{
		MainCamera();
		GameObject settings = new GameObject("GameSettings");
		GameSettings game = settings.AddComponent<GameSettings>();
		game.setLangId = Lang;
		game.setDebugMode = DebugMode;
		game.setLevelSettings = Levels();
		page_logoSceneBehavior logo = settings.AddComponent<page_logoSceneBehavior>();
		logo.warpCheat = Warp >= 0;
		logo.lvlWarpCheat = Warp;
		Obj("page_logo", 0, 0, 10, 266, 200);
		GameObject squares = Empty("logo", -20, -20, 0);
		squares.AddComponent<logoBehavior>();
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++) Obj("square-" + i + "-" + j, i * 20, j * 20, 0, 18, 18, false, squares);
	}

	static void PageMission()
	{
		page_mission_principaleSceneBehavior page = MainCamera(true, -0.7f).AddComponent<page_mission_principaleSceneBehavior>();
		Obj("BG_page_mission_principale", 0, 0, 10, 266, 200);
		Obj("bouton_next_page_mission_" + GameUtils.GetLangInitials(), 100, -80, 0, 40, 20, true);
		page.PhosphoreToMove = Obj("phosphore", 0, 0, 0, 20, 20);
		page.MedicalToMove = Obj("medical", 0, 0, 0, 20, 20);
		// The spawn points come in pairs, en at index 0 and fr at index 1, mirrored left and
		// right: phosphorus at x -80 or -60 and medical at x 80 or 60.
		page.PhosphoreSpawnsPerLang = new[] { Empty("phosphore_spawn_en", -80, -20, 0), Empty("phosphore_spawn_fr", -60, -20, 0) };
		page.MedicalSpawnsPerLang = new[] { Empty("medical_spawn_en", 80, -20, 0), Empty("medical_spawn_fr", 60, -20, 0) };
		page.NutrimentBallGameObject_top = new GameObject[3];
		page.NutrimentBallGameObject_bot = new GameObject[3];
		page.NutrimentBallTexture = new Texture2D[3];
		string[] colours = { "Red", "Blue", "Green" };
		for (int i = 0; i < 3; i++)
		{
			page.NutrimentBallGameObject_top[i] = Obj("nutriment_top" + i, -20 + 20 * i, 50, 0, 10, 10);
			page.NutrimentBallGameObject_bot[i] = Obj("nutriment_bot" + i, -20 + 20 * i, -50, 0, 10, 10);
			// Balls/ballRed and the other two are not among the names that RegisterPrefabs
			// registers under Balls/.
			page.NutrimentBallTexture[i] = Resources.Load("Balls/ball" + colours[i]) as Texture2D;
		}
	}

	static void PageTuto()
	{
		// the one scene whose script never fades: Fade fades it in
		GameObject cam = MainCamera(false);
		cam.AddComponent<Fade>().fadeOutTexture = Resources.Load("fade") as Texture2D;
		new GameObject("page_tuto").AddComponent<page_tutoSceneBehavior>();
		GameObject chelating = Empty("animation1", 0, 0, 0);
		// The parent is an empty at the origin with scale 1, so these local positions are also
		// world positions.
		Obj("shooter", 60, 20, 0, 20, 20, false, chelating);
		Obj("originalBall-Med", 0, 0, 0, 10, 10, false, chelating);
		Obj("chelatingMotion", 0, 0, 1, 10, 10, false, chelating);
		Obj("ball_phos1", 0, 0, 0, 10, 10, false, chelating);
		Obj("ball_phos2", 0, 0, 0, 10, 10, false, chelating);
		GameObject explosion = Empty("animation2", 0, 0, 0);
		Obj("blueBall1", 60, 20, 0, 10, 10, false, explosion);
		foreach (string ball in new[] { "blueBall2", "greenBall1", "greenBall2", "greenBall3", "redBall1" }) Obj(ball, 0, 0, 0, 10, 10, false, explosion);
		GameObject typhoon = Empty("animation3", 0, 0, 0);
		Obj("typhoonWormhole", 0, 0, 0, 30, 30, false, typhoon);
		Obj("typhoonReferenceBall", 90, 20, 0, 10, 10, false, typhoon);
		Obj("buttonPreviousPage", -100, -80, -10, 30, 20, true);
		Obj("buttonNextPage", 100, -80, -10, 30, 20, true);
		Obj("buttonContinuer", 0, -80, -10, 60, 20, true);
		// The three page texts share one place, 70 above the centre, and the four page indicators
		// run at x -10, 10, 30 and 50.
		for (int i = 1; i <= 3; i++) Obj("texte_page" + i + "_tuto", 0, 70, 5, 240, 40);
		for (int i = 1; i <= 4; i++) Obj("pageIndicator" + i, -30 + 20 * i, -60, 0, 8, 8);
	}
}
