using UnityEngine;

public class page_logoSceneBehavior : MonoBehaviour {

	// Keep track of the time the script has started

	float startTime;
	private FadeCS FadeCSD;
	
	void Start () {
		
	}
	
	public bool warpCheat = false;

	public int lvlWarpCheat = 1;

	/// <summary>
	/// Start is empty, so this must be called for startTime and FadeCSD to be set.
	/// </summary>
	public void myStart()
	{
		startTime = Time.time;
		
		FadeCSD = Camera.main.GetComponent<FadeCS>();
		FadeCSD.alpha = 1.0f;
		FadeCSD.fadingSpeed = -0.7f;

		GameObject.Find ("page_logo").renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("pages/page_logo")) as Texture;
	}
	
	void Update () {

		// Calls loadSettingsAndGo on every frame while the flag stays set.
		if (warpCheat) {
			GameSettings.loadSettingsAndGo(lvlWarpCheat);
		}

		// If the time elapsed since the start of the
		// script is at least 4 seconds
		// and the level has not been loaded...
		if ((Time.time - startTime) >= 4 && FadeCSD.fadingSpeed == -0.7f) {
			FadeCSD.fadingSpeed = 0.7f;
			FadeCSD.functionToCall= delegate{Application.LoadLevel("preintro");};
		}
	}
}
