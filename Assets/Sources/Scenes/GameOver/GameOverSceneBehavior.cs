/*
 * Builds the end-of-level score screen from static results left in GameSettings and related
 * classes. Start caches the text objects before computing scores and stars, and writes the texts
 * only after all values exist. Star ratings and unlocked levels are saved to PlayerPrefs without
 * ever lowering a stored value. The continue button fades the screen out and loads the next scene
 * from the fade callback.
 */
using UnityEngine;

/// 
/// MONO BEHAVIOR : Used to extends class and get basic function to an object (such as Start(), Update(), etc...)
/// 
public class GameOverSceneBehavior : MonoBehaviour {
	
	/// <summary>
	/// Indexed by GameSettings.langId, so that id must be 0 or 1 here.
	/// </summary>
	string[] fin_du_repas_txt = {"End of Meal", "Fin Du Repas"};
	
	private ButtonBehavior btnNxt;
	private AudioSource mainAudioSource;
	private AudioClip soundClick;

	public bool testMode;
	
    void Start () {
        GameObject.Find ("fond_fin du niveau").renderer.material.mainTexture = Resources.Load (GameUtils.ToLangFile ("pages/fond_fin du niveau")) as Texture;
			
		Start_init ();
		Start_score ();
		Start_stars ();
		Start_btnNext ();

		setPoints (phosScoreTxt, phosScore);
		setPoints (nutriScoreTxt, nutriScore);
		
		setString (lineTxt, extraPoints + "  cm");
		setPoints (lineScoreTxt, extraScore);
		
		setPoints (timeScoreTxt, timeScore);
		setString (timeTxt, GameUtils.secondsToTime(gameTime));
		
		setPoints (finalScoreTxt, finalScore);
    }

	void Update () {
		Update_score ();
	}
	
	private GameObject score;
	
	private Transform lineTxt;
	private int extraPoints;
	private Transform lineScoreTxt;
	private int extraScore;
	
	private Transform timeTxt;
	private float gameTime;
	private Transform timeScoreTxt;
	private int timeScore;

	private Transform phosTxt;
	private Transform phosScoreTxt;
	private int phosScore;
	
	private Transform nutriScoreTxt;
	private int nutriScore;
	
	private Transform finalScoreTxt;
	private int finalScore;
	
	private void setString(Transform txt, int points) 
	{
		setString (txt, points.ToString ());
	}
	
	private void setString(Transform txt, float points) 
	{
		setString (txt, Mathf.FloorToInt (points));
	}
	
	private void setString(Transform txt, string str) 
	{
		txt.GetComponent<myGUIText>().myString = str;
	}
	
	/// <summary>
	/// Uses the singular for 0 and 1; larger values are grouped in threes, so 12345 shows as 12
	/// 345.
	/// </summary>
	private void setPoints(Transform txt, int points)
	{
		if (points == 0 || points == 1) {
			setString (txt, points+" point");
		} else {
			setString (txt, string.Format ("{0:### ### ###}", points) + " points");
		}
	}
	
	private void setPoints(Transform txt, float points)
	{
		setPoints (txt, Mathf.FloorToInt (points));
	}
	
	private void Start_init()
	{
		score = GameObject.Find ("Score");
		lineTxt = score.transform.FindChild ("line");
		lineScoreTxt = score.transform.FindChild ("lineScore");
		timeTxt = score.transform.FindChild ("time");
		timeScoreTxt = score.transform.FindChild ("timeScore");
		phosTxt = score.transform.FindChild ("phos");
		phosScoreTxt = score.transform.FindChild ("phosScore");
		nutriScoreTxt = score.transform.FindChild ("nutriScore");
		finalScoreTxt = score.transform.FindChild ("finalScore");
	}

	private void Start_score()
	{
		phosScore = GameSettings.phosEliminated * GameSettings.pointsByPhos;

		// A typhooned ball voids the distance bonus; otherwise the distance comes from the
		// end-of-level effect and is multiplied by the level's factor.
		extraPoints = ballBehavior.ballTyphooned ? 0 : endLevelFXBehavior.extraPoints;
		extraScore = GameSettings.LevelSettings.extraPointMultiplicator * extraPoints;
		
		gameTime = GameSettings.gameTime;
		// The time bonus shrinks linearly with play time: with a maximum of 10000 and a multiplier
		// of 150, 40 seconds gives 10000 - 6000 = 4000, and anything past about 66.7 seconds is
		// clamped to 0.
		timeScore = Mathf.FloorToInt (GameSettings.TimeScoreMax - (gameTime * GameSettings.LevelSettings.timePointMultiplicator));
		if (timeScore < 0) timeScore = 0;
		
		setString (GameObject.Find ("textTitle").transform, fin_du_repas_txt[GameSettings.langId] + " " + GameSettings.levelChosedId);
		
		setString (phosTxt, GameSettings.phosEliminated.ToString () + " / " + GameSettings.LevelSettings.levelPhosBallsNumber);
		
		nutriScore = 0;
		// Only the first three entries of scoreByBall are added.
		for (int i = 0 ; i < 3 ; i++) nutriScore += GameSettings.scoreByBall[i];
		
		finalScore = 0;

		finalScore += phosScore;
		finalScore += nutriScore;
		finalScore += extraScore;
		finalScore += timeScore;
	}
	
	private void Update_score()
	{
	}
	
	private void Start_stars()
	{
		int stars = 3;
		// Full marks need phosEliminated to equal the level's target exactly; that also unlocks
		// the next level unless this is the last one, and Max keeps a higher stored unlock.
		if (GameSettings.phosEliminated == GameSettings.LevelSettings.scoreLevelPhosBallsNumber)
		{
			if (GameSettings.levelChosedId < GameSettings.lastAvailableLevelId) 
			{
				PlayerPrefs.SetInt ("lastUnlockedLevelId", Mathf.Max (GameSettings.levelChosedId + 1 , PlayerPrefs.GetInt("lastUnlockedLevelId", 0)));
			}
		} 
		else 
		{
			// Parfait != Echauffement
			stars -= 1;
			GameObject.Find ("etoile_3_on").renderer.enabled = false;

			Destroy(GameObject.Find("FX_score_parfait"));
			
			// The float casts avoid integer division; for example, 5 of 8 gives 0.625, which is
			// under 0.75 but not under 0.5, leaving one star with etoile_2_on and etoile_3_on
			// hidden.
			if ((float)GameSettings.phosEliminated/(float)GameSettings.LevelSettings.scoreLevelPhosBallsNumber < .75f)
			{
				stars -= 1;
				GameObject.Find ("etoile_2_on").renderer.enabled = false;
				
				if ((float)GameSettings.phosEliminated/(float)GameSettings.LevelSettings.scoreLevelPhosBallsNumber < .5f)
				{
					stars -= 1;
					GameObject.Find ("etoile_1_on").renderer.enabled = false;
				}
			}
		}
		
		PlayerPrefs.SetInt ("starsForLevel" + GameSettings.levelChosedId.ToString (), 
		                    Mathf.Max (stars, PlayerPrefs.GetInt ("starsForLevel" + GameSettings.levelChosedId.ToString ())));
	}
	
	private void Start_btnNext()
	{
		btnNxt = GameObject.Find ("bouton_continuer_gameover_off_" + GameUtils.GetLangInitials()).GetComponent<ButtonBehavior>();
		btnNxt.enabled = true;
		btnNxt.gameObject.collider.enabled = true;
		btnNxt.button.renderer.enabled = true;
		btnNxt.Click = Update_btnNext;
		
		audioFlag = true;
		soundClick = Resources.Load ("Sounds/click") as AudioClip;
		mainAudioSource = Camera.main.GetComponent<AudioSource>();
		
		FadeCS fade = Camera.main.GetComponent<FadeCS>();
		// Subtracting 0.7 drives FadeCS's alpha downward whenever the resulting speed is negative,
		// uncovering the screen.
		fade.fadingSpeed -= 0.7f;
	}
	
	bool audioFlag = true;
	/// <summary>
	/// audioFlag limits the click sound to a single play even if Click fires again.
	/// </summary>
	private void Update_btnNext(GameObject button) 
	{
		if (audioFlag)
		{
			audioFlag = false;
			mainAudioSource.PlayOneShot (soundClick);
		}
		
		FadeCS fade = Camera.main.GetComponent<FadeCS>();
		// A positive speed raises alpha by 0.7 per second, about 1.4 s from clear to opaque;
		// FadeCS then runs this delegate once, sending level 0 to the menu and other levels to the
		// education page.
		fade.fadingSpeed = 0.7f;
		fade.functionToCall = delegate() {
			if (GameSettings.levelChosedId == 0) {
				Application.LoadLevel ("menu");
			} else {
				Application.LoadLevel ("page_educationelle");
			}
		};
	}
	
}
