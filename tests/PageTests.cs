/*
 * Tests drive the game's screens with Play's typed commands ("frames N", "show", "over", "click")
 * and then check the scene name, PlayerPrefs values and the text listing that "show" returns.
 * Play.Start wipes all saved progress before loading a scene, so tests that need progress write
 * PlayerPrefs afterwards and reload with Game.Start, which keeps them. Language 0 gives "_en"
 * textures and 1 gives "_fr", and a warp value makes page_logo jump to that level's meal page.
 */
using UnityEngine;
using Xunit;

// JOBS.md 1 to 6 and 11 to 13: the pages around the levels.
public class PageTests
{
	[Fact]
	public void LogoFadesInInTheLanguageThenGoesToPreintroOrWarpsToTheLevel()
	{
		Play.Start("page_logo", 1);
		string screen = Play.Run("frames 10", "show");
		Assert.Contains("object page_logo (0.0, 0.0, 10.0) texturesLangues/pages/page_logo_fr", screen);
		Assert.Contains("object logo/square-2-2", screen);
		Assert.Contains("overlay fade 0.88", screen);
		// After 310 frames the logo still holds, but by 350 it has handed over to preintro.
		Play.Run("frames 300");
		Assert.Equal("page_logo", Engine.SceneName);
		Play.Run("frames 40");
		Assert.Equal("preintro", Engine.SceneName);
		// Warp 2 skips the logo entirely: within two frames the transition scene shows level 2's
		// meal.
		Play.Start("page_logo", 0, 2);
		Play.Run("frames 2");
		Assert.Equal("transition", Engine.SceneName);
		Assert.Contains("repas_2_en", Play.Show());
		Play.NoException();
	}

	[Fact]
	public void PreintroShowsItsTextAndNextGoesToTheMission()
	{
		Play.Start("preintro", 1);
		string screen = Play.Run("frames 60", "show");
		Assert.Contains("texturesLangues/pages/page_intro_fr", screen);
		Assert.Contains("overlay fade 0.30", screen);
		Play.ClickTo("bouton_suivant", "page_mission_principale");
		Play.NoException();
	}

	[Fact]
	public void MissionBallsChangeColourEverySecondAndNextGoesToIntro()
	{
		Play.Start("page_mission_principale", 1);
		string screen = Play.Run("frames 30", "show");
		Assert.Contains("object phosphore (-60.0, -20.0, 0.0)", screen);
		Assert.Contains("object medical (60.0, -20.0, 0.0)", screen);
		Assert.DoesNotContain("bouton_next_page_mission_fr (", screen);
		Assert.Contains("nutriment_bot0 (-25.0, -50.0, 0.0) nutriment_bot0", screen);
		// The colour is checked at three times: the default texture at frame 30, blue at 70 and
		// green at 130.
		Assert.Contains("nutriment_bot0 (-25.0, -50.0, 0.0) Balls/ballBlue", Play.Run("frames 40", "show"));
		Assert.Contains("nutriment_bot0 (-25.0, -50.0, 0.0) Balls/ballGreen", Play.Run("frames 60", "show"));
		Assert.Contains("bouton_next_page_mission_fr (", Play.Run("over bouton_next_page_mission_fr", "frames 1", "show"));
		Play.Run("click", "frames 90");
		Assert.Equal("intro", Engine.SceneName);
		Play.NoException();
	}

	[Fact]
	public void ContinueKeepsAndNewGameErasesTheProgress()
	{
		Play.Start("intro");
		// Written after Play.Start's wipe, so the continue button has saved progress to keep.
		PlayerPrefs.SetInt("lastUnlockedLevelId", 2);
		Assert.Contains("bouton_reprendre_partie_en (", Play.Run("over bouton_reprendre_partie_en", "frames 1", "show"));
		Assert.DoesNotContain("bouton_nouvelle_partie_en (", Play.Show());
		Play.Run("click", "frames 90");
		Assert.Equal("menu", Engine.SceneName);
		Assert.Equal(2, PlayerPrefs.GetInt("lastUnlockedLevelId"));
		// Game.Start reloads intro without wiping, so the 2 is still stored and the new game
		// button must reset it to 0.
		Game.Start("intro");
		Play.ClickTo("bouton_nouvelle_partie_en", "menu");
		Assert.Equal(0, PlayerPrefs.GetInt("lastUnlockedLevelId"));
		Play.NoException();
	}

	[Fact]
	public void MenuShowsLocksAndStarsAndStartsOnlyUnlockedLevels()
	{
		Play.Start("menu");
		PlayerPrefs.SetInt("lastUnlockedLevelId", 2);
		PlayerPrefs.SetInt("starsForLevel0", 3);
		PlayerPrefs.SetInt("starsForLevel1", 1);
		Game.Start("menu");
		string screen = Play.Run("frames 1", "show");
		Assert.DoesNotContain("levelLocked02", screen);
		// With level 2 the last unlocked, levels 03 to 11 are locked; "D2" pads 3 to "03".
		for (int i = 3; i < 12; i++) Assert.Contains("levelLocked" + i.ToString("D2"), screen);
		// The trailing space in "etoile " tells the first star apart from etoile_2 and etoile_3:
		// level 0 has all three and level 1 has only the first.
		foreach (string star in new[] { "0/etoile ", "0/etoile_2", "0/etoile_3", "1/etoile " }) Assert.Contains("levelButtonSideItem" + star, screen);
		foreach (string star in new[] { "1/etoile_2", "1/etoile_3", "2/etoile" }) Assert.DoesNotContain("levelButtonSideItem" + star, screen);
		Assert.DoesNotContain("level01Button_off", Play.Run("over levelGrid/level01Button_off", "frames 1", "show"));
		// Level 3 is locked, so the click leaves the menu in place.
		Play.ClickTo("levelGrid/level03Button_off", "menu");
		Play.ClickTo("levelGrid/level01Button_off", "transition");
		Assert.Equal(1, GameSettings.levelChosedId);
		Game.Start("menu");
		Play.Run("frames 1");
		// Level 0 goes straight to the playground, with no meal page between.
		Play.ClickTo("levelGrid/level00Button_off", "playground");
		Play.NoException();
	}

	[Fact]
	public void MealPageShowsTheLevelsMealAndGoesBackOrPlays()
	{
		Play.Start("page_logo", 1, 3);
		Play.Run("frames 2");
		Assert.Contains("texturesLangues/repas/repas_3_fr", Play.Show());
		Play.ClickTo("bouton_menu_retour_fr_off", "menu");
		Game.Start("transition");
		Play.ClickTo("bouton_menu_ok_off", "playground");
		Play.NoException();
	}

	[Fact]
	public void EducationalPageOfTheLevelLightsNextAndGoesToMenu()
	{
		// Warp 2 picks the level whose educational page (page_educationnelle2) is then loaded.
		Play.Start("page_logo", 1, 2);
		Game.Start("page_educationelle");
		string screen = Play.Run("frames 1", "show");
		Assert.Contains("texturesLangues/pagesEducationnelles/page_educationnelle2_fr", screen);
		Assert.DoesNotContain("bouton_suivant_on_fr", screen);
		Assert.Contains("bouton_suivant_on_fr", Play.Run("over bouton_suivant_on_fr", "frames 1", "show"));
		Play.Run("click", "frames 90");
		Assert.Equal("menu", Engine.SceneName);
		Play.NoException();
	}

	[Fact]
	public void TutorialPagesGoRoundAndAnimateThenContinueToMenu()
	{
		Play.Start("page_tuto");
		string screen = Play.Run("frames 80", "show");
		Assert.Contains("pageIndicator1", screen);
		Assert.Contains("FX_500pts(Clone)", screen); // the chelator hit the phosphorus
		Play.Click("buttonNextPage");
		Assert.Contains("pageIndicator2", Play.Show());
		Assert.Contains("explosion(Clone)", Play.Run("frames 120", "show")); // the chain exploded
		Play.Click("buttonNextPage");
		// The position of the ball on page 3 is taken, so the check 30 frames later proves it
		// moves.
		Vector3 ball = GameObject.Find("animation3/originalBall-Blue(Clone)").transform.position;
		Play.Run("frames 30");
		Assert.NotEqual(ball, GameObject.Find("animation3/originalBall-Blue(Clone)").transform.position);
		Play.Click("buttonNextPage");
		Assert.Contains("pageIndicator4", Play.Show());
		Assert.DoesNotContain("animation", Play.Show());
		// Next from page 4 wraps round to page 1, and previous from page 1 wraps back to 4.
		Play.Click("buttonNextPage");
		Assert.Contains("pageIndicator1", Play.Show());
		Play.Click("buttonPreviousPage");
		Assert.Contains("pageIndicator4", Play.Show());
		Play.Click("buttonContinuer");
		Assert.Equal("menu", Engine.SceneName);
		Play.NoException();
	}

	[Fact]
	public void ResetErasesTheProgressAndStartsTheLogo()
	{
		Play.Start("resetPlayersPrefs");
		// Progress is set after Play.Start's wipe, so the reset scene has something to erase
		// before it hands over to page_logo.
		PlayerPrefs.SetInt("lastUnlockedLevelId", 3);
		Game.Start("resetPlayersPrefs");
		Play.Run("frames 1");
		Assert.Equal("page_logo", Engine.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("lastUnlockedLevelId"));
	}
}
