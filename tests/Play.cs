using System.IO;
using UnityEngine;
using Xunit;

// Plays the game as Host builds it, with Host's typed commands.
static class Play
{
	static bool ready;

	// a fresh start of the game at that scene, with no saved progress
	public static void Start(string scene, int lang = 0, int warp = -1)
	{
		// Set up only once per run, on a fresh temporary file.
		if (!ready) { Game.Setup(Path.GetTempFileName()); ready = true; }
		Game.Lang = lang;
		Game.Warp = warp;
		// The tests share one process and its statics, so each start resets them.
		PlayerPrefs.DeleteAll();
		boardBehavior.freeze = false;
		tutorialBehaviors.state = TUTORIAL_STATE.INTRO;
		Engine.Exceptions.Clear();
		Input.mousePosition = Vector3.zero;
		Game.Start(scene);
	}

	public static string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands) Game.Execute(command, output);
		return output.ToString();
	}

	public static string Show() { return Run("show"); }

	/// <summary>
	/// A frame between hover and click lets the hover take effect.
	/// </summary>
	public static string Click(string name) { return Run("over " + name, "frames 1", "click"); }

	// a click on that object, then the time to fade, after which the scene is that one
	public static void ClickTo(string name, string scene)
	{
		Click(name);
		Run("frames 90");
		Assert.Equal(scene, Engine.SceneName);
	}

	// the pointer on a point of the board
	public static void Aim(Vector3 world)
	{
		// 200 world units span 768 pixels about the screen centre: (-100, -80) becomes (128,
		// 76.8).
		Run("mouse " + (world.x * 768 / 200 + 512) + " " + (world.y * 768 / 200 + 384));
	}

	// level N from its meal page, as the warp cheat starts it
	public static void Level(int level, int lang = 0)
	{
		Start("page_logo", lang, level);
		Run("frames 2");
		// Level 0 goes straight to the board; others pass their meal page first.
		if (level > 0) { Click("bouton_menu_ok_off"); Run("frames 10"); }
		Assert.Equal("playground", Engine.SceneName);
	}

	public static void NoException() { Assert.Empty(Engine.Exceptions); }
}
