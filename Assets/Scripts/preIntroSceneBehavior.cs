/*
 * Loads the localized page_intro text and both next-button textures. Each frame the plain button
 * is shown unless the mouse ray hits a collider. Holding the left button during such a hit hides
 * the "over" variant, plays the click once per scene start, and hands the load of
 * "page_mission_principale" to the camera's FadeCS.
 */
using UnityEngine;

public class preIntroSceneBehavior : MonoBehaviour {

	
	private Vector3 scrPoint;
	private Ray ray;
	
	private static AudioClip soundClick;
	private static AudioSource mainAudioSource;
	/// <summary>
	/// Static, so it survives between visits; Start clears it and the click can sound again.
	/// </summary>
	private static bool isPlaying = false;
	
	private GameObject nextButton;
	private GameObject nextButton_over;
	
	// Use this for initialization
	void Start () 
	{
		soundClick = Resources.Load("Sounds/click") as AudioClip;
		mainAudioSource = camera.GetComponent<AudioSource>();

		GameObject.Find ("txt_intro").renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("pages/page_intro")) as Texture;

		nextButton = GameObject.Find("bouton_suivant");
		nextButton_over = GameObject.Find("bouton_suivant_over");

		nextButton.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("bouton_next_page_preintro_off")) as Texture;
		nextButton_over.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("bouton_next_page_preintro_on")) as Texture;

		isPlaying = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Re-enabled every frame, so the plain button disappears only on frames where the raycast
		// hits.
		nextButton.renderer.enabled = true;
		scrPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		ray = Camera.main.ScreenPointToRay(scrPoint);
		RaycastHit hit ;
		
		if(Physics.Raycast(ray, out hit))
		{
			nextButton.renderer.enabled = false;
			
			if(Input.GetMouseButton (0))
			{
				nextButton_over.renderer.enabled = false;
				Debug.Log("soundClick = "+soundClick);
				// The flag limits the click to one play even though the button is held across many
				// frames.
				if(!isPlaying)
				{
					mainAudioSource.PlayOneShot(soundClick);
					isPlaying = true;
				}
				
				FadeCS FadeCSD = Camera.main.GetComponent<FadeCS>();
				FadeCSD.fadingSpeed = 0.7f;
				FadeCSD.functionToCall = delegate{Application.LoadLevel("page_mission_principale");};
			}
		}
	}
}
