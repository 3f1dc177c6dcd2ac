/*
 * Drives the first-level tutorial as a state machine shared through static flags on boardBehavior.
 * Start looks up three tutorial screens, hides them and gives them language-specific textures, and
 * disables itself on other levels. nextStep is called from outside: it shows the next screen,
 * freezes the board and moves into a SCREEN state. Update then pins the shooter angle until that
 * screen's item is clicked. It then hides the screen, sets forceTir, unfreezes the board and moves
 * to the matching AFTER state.
 */
using UnityEngine;

public class tutorialBehaviors : MonoBehaviour {

    private GameObject tuto1;
    private GameObject tuto2;
    private GameObject tuto3;
	private GameObject tutopanel;
    /// <summary>
    /// Static so other scripts can read the tutorial step; Start resets it to INTRO.
    /// </summary>
    static public TUTORIAL_STATE state;
    /// <summary>
    /// Grows only while the board is not frozen, so time spent on a tutorial screen is not counted.
    /// </summary>
    private float time;

	// Use this for initialization
	void Start () {
        // GameObject.Find returns only active objects, so these lookups must run before the
        // SetActiveRecursively(false) calls below.
        tuto1 = GameObject.Find("tuto1");
        tuto2 = GameObject.Find("tuto2");
        tuto3 = GameObject.Find("tuto3");
		tutopanel = GameObject.Find("export_tuto_tuto");
		
		tuto1.SetActiveRecursively(false);
		tuto2.SetActiveRecursively(false);
		tuto3.SetActiveRecursively(false);
		
		// Each screen's overlay texture comes from Resources under a language-specific path; with
		// `as Texture` a missing asset gives null.
		tuto1.transform.FindChild("cache_tuto_tuto1").renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("tuto/cache_tuto_tuto1")) as Texture;
		tuto2.transform.FindChild("cache_tuto_tuto2").renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("tuto/cache_tuto_tuto2")) as Texture;
		tuto3.transform.FindChild("cache_tuto_tuto3").renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("tuto/cache_tuto_tuto3")) as Texture;
		
		// One click_me texture is loaded once and shared by all three clickable items.
		Texture clickMe = Resources.Load(GameUtils.ToLangFile("tuto/click_me")) as Texture;
		tuto1.transform.FindChild("tutorialGameItem1").renderer.material.mainTexture = clickMe;
		tuto2.transform.FindChild("tutorialGameItem2").renderer.material.mainTexture = clickMe;
		tuto3.transform.FindChild("tutorialGameItem3").renderer.material.mainTexture = clickMe;
		
		// si tuto niveau 1, on montre
		if(GameSettings.levelChosedId == 0){
			tutopanel.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("tuto/cache_tuto_tuto")) as Texture;
			GameObject.Find("bouton_pause").SetActiveRecursively(false);
		}
		else{
			// Disabling this object stops its Update; Update also returns early when the level is
			// not level 0.
			gameObject.SetActiveRecursively(false);
		}
		
		state = TUTORIAL_STATE.INTRO;
		
		time = 0f;
		
		
	}
	
	/// <summary>
	/// Only INTRO, AFTER_1 and AFTER_2 advance; a call in any other state does nothing. INTRO turns
	/// shooting off while the two AFTER cases turn it on, and all three freeze the board.
	/// </summary>
	public void nextStep(){
        switch (state)
        {
		case TUTORIAL_STATE.INTRO:
			boardBehavior.canshoot = false;
			tuto1.SetActiveRecursively(true);
            state = TUTORIAL_STATE.SCREEN_1;
            boardBehavior.freeze = true;
            break;
        case TUTORIAL_STATE.AFTER_1:
            boardBehavior.canshoot = true;
            tuto2.SetActiveRecursively(true);
            state = TUTORIAL_STATE.SCREEN_2;
            boardBehavior.freeze = true;
            break;
        case TUTORIAL_STATE.AFTER_2:
            boardBehavior.canshoot = true;
            tuto3.SetActiveRecursively(true);
            state = TUTORIAL_STATE.SCREEN_3;
            boardBehavior.freeze = true;
            break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// si c'est pas le premier niveau on change de contexte
		if(GameSettings.levelChosedId != 0) return;
		
		if(! boardBehavior.freeze) time += Time.deltaTime;
		
        switch (state)
        {
            case TUTORIAL_STATE.INTRO:
                boardBehavior.canshoot = false;
                // Each step pins the shooter at a fixed angle: -35 for INTRO and SCREEN_1, 27 for
                // SCREEN_2, -90 for SCREEN_3.
                boardBehavior.onSceneShooter.GetComponent<shooterBehavior>().shooterRotation = -35;
                break;
            case TUTORIAL_STATE.SCREEN_1:
                boardBehavior.onSceneShooter.GetComponent<shooterBehavior>().shooterRotation = -35;
                if (GameUtils.isClickOn("tutorialGameItem1"))
                {
                    boardBehavior.canshoot = true;
                    tuto1.SetActiveRecursively(false);
                    boardBehavior.forceTir = true;
                    state = TUTORIAL_STATE.AFTER_1;
                    boardBehavior.freeze = false;
                }
                break;
            case TUTORIAL_STATE.AFTER_1:
                // Shooting stays blocked in the AFTER states until nextStep opens the next screen.
                boardBehavior.canshoot = false;
                break;
            case TUTORIAL_STATE.SCREEN_2:
                boardBehavior.onSceneShooter.GetComponent<shooterBehavior>().shooterRotation = 27;
                if (GameUtils.isClickOn("tutorialGameItem2"))
                {
                    boardBehavior.canshoot = true;
                    tuto2.SetActiveRecursively(false);
                    boardBehavior.forceTir = true;
                    state = TUTORIAL_STATE.AFTER_2;
                    boardBehavior.freeze = false;
                }
                break;
            case TUTORIAL_STATE.AFTER_2:
                boardBehavior.canshoot = false;
                break;
            case TUTORIAL_STATE.SCREEN_3:
                boardBehavior.onSceneShooter.GetComponent<shooterBehavior>().shooterRotation = -90;
                if (GameUtils.isClickOn("tutorialGameItem3"))
                {
                    boardBehavior.canshoot = true;
                    tuto3.SetActiveRecursively(false);
                    boardBehavior.forceTir = true;
                    // Neither nextStep nor Update handles AFTER_3, so the tutorial stops advancing
                    // there.
                    state = TUTORIAL_STATE.AFTER_3;
                    boardBehavior.freeze = false;
                }
                break;
        }
	}
}
