/*
 * Puts the page_educationnelle texture for GameSettings.levelChosedId, in the current language, on
 * the page and starts the camera's FadeCS with a negative speed. Each frame the "on" next button
 * is shown only while GameUtils.isOn reports it, and holding the left button over it sets a
 * positive speed and hands the load of "menu" to FadeCS.
 */
using UnityEngine;

public class page_educationelleBehavior : MonoBehaviour {

	private GameObject page;// Page 

	private FadeCS FadeCSD;
	private GameObject nextButton;

	void Start () {
		FadeCSD = Camera.main.GetComponent<FadeCS>();
		FadeCSD.fadingSpeed = -0.7f;

		page = GameObject.Find("page_educationnelle_text");
		nextButton = GameObject.Find("bouton_suivant_on_"+GameUtils.GetLangInitials());
		// The "off" variant is enabled once here and never touched again; Update only toggles the
		// "on" variant.
		GameObject.Find ("bouton_suivant_off_"+GameUtils.GetLangInitials()).renderer.enabled = true;

		page.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("pagesEducationnelles/page_educationnelle" + GameSettings.levelChosedId)) as Texture;


		nextButton.renderer.enabled = false;
		nextButton.collider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameUtils.isOn(nextButton)) {
			nextButton.renderer.enabled = true;
			if(Input.GetMouseButton (0))
			{
				FadeCSD = Camera.main.GetComponent<FadeCS>();
				FadeCSD.fadingSpeed = 0.7f;
				FadeCSD.functionToCall = delegate{Application.LoadLevel("menu");};
			}
		}
		else {
			nextButton.renderer.enabled = false;
		}
	}
}
