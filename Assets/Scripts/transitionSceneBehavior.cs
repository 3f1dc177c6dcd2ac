/*
 * Shows the repas texture for GameSettings.levelChosedId and a back and an ok button. A level of 0
 * triggers a load of "playground" and a level above 3 a load of "menu". Each frame, holding the
 * left button while the mouse ray hits a collider plays the click. The back button then passes
 * "menu" and the ok button "playground" to the camera's FadeCS.
 */
using UnityEngine;

public class transitionSceneBehavior : MonoBehaviour {
	
	
	private RaycastHit hit;
	private Vector3 scrPoint;
	private Ray ray;
	
	private FadeCS FadeCSD;
	
	private static AudioClip soundClick;
	private static AudioSource mainAudioSource;
	/// <summary>
	/// Static; Start sets it true and the first held click clears it, so the click sounds at most
	/// once per scene start, whatever collider was hit.
	/// </summary>
	private static bool audioFlag =true;
	
	private GameObject BackButton;
	


	// Use this for initialization
	void Start () 
	{
		if (GameSettings.levelChosedId == 0) 
		{
			Application.LoadLevel("playground");
		}
		if(GameSettings.levelChosedId > 3)
		{
			Application.LoadLevel("menu");
		}
		audioFlag = true;
		soundClick = Resources.Load("Sounds/click") as AudioClip;
		mainAudioSource = Camera.main.GetComponent<AudioSource>();
		
		FadeCSD = Camera.main.GetComponent<FadeCS>();
		FadeCSD.fadingSpeed = -0.7f;

		GameObject repas = GameObject.Find ("repas");
		repas.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("repas/repas_"+GameSettings.levelChosedId)) as Texture;
		
		BackButton = GameObject.Find("bouton_menu_retour_"+GameUtils.GetLangInitials()+"_off");
		BackButton.collider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		scrPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		ray = Camera.main.ScreenPointToRay(scrPoint);
		BackButton.renderer.enabled = true;
		// The ok button is looked up by name every frame instead of being stored like BackButton.
		GameObject.Find("bouton_menu_ok_off").renderer.enabled = true;
		
		if(Physics.Raycast(ray, out hit))
		{
			if(Input.GetMouseButton (0))	
			{
				if(audioFlag)
				{
					audioFlag = false;
					mainAudioSource.PlayOneShot(soundClick);
				}
				// Both buttons are re-enabled at the top of each Update, so hiding one here lasts
				// only until the next frame.
				if(hit.collider.name == BackButton.name)
				{
					BackButton.renderer.enabled = false;
					FadeCSD = Camera.main.GetComponent<FadeCS>();
					FadeCSD.fadingSpeed = 0.7f;
					FadeCSD.functionToCall = delegate{Application.LoadLevel("menu");};
				}
				else if(hit.collider.name == "bouton_menu_ok_off") 
				{
					GameObject.Find("bouton_menu_ok_off").renderer.enabled = false;
					FadeCSD = Camera.main.GetComponent<FadeCS>();
					FadeCSD.fadingSpeed = 0.7f;
					FadeCSD.functionToCall = delegate{Application.LoadLevel("playground");};
				}
			}
		}
	}
}
