/*
 * Runs the title page: each frame it raycasts from the mouse, lights the hovered button by
 * enabling its renderer, and on a held left click fades to the menu scene. Choosing new game wipes
 * all PlayerPrefs, which erases saved unlocks and star ratings.
 */
using UnityEngine;

/// 
/// MONO BEHAVIOR : Used to extends class and get basic function to an object (such as Start(), Update(), etc...)
/// 
public class introSceneBehavior : MonoBehaviour {
	
	private RaycastHit hit;
	
	private Vector3 scrPoint;
	private Ray ray;
	
	private GameObject onNewgameButton;
	private GameObject onContinueButton;
	
	private static AudioSource mainAudioSource;
	private static AudioClip soundClick;
	private static bool audioFlag;
	
	// Use this for initialization
	void Start ()
	{
		FadeCS fade = Camera.main.GetComponent<FadeCS>();
		fade.fadingSpeed -= 0.7f;
		
		audioFlag = true;
		mainAudioSource = Camera.main.GetComponent<AudioSource>();
		soundClick = Resources.Load ("Sounds/click") as AudioClip;
		onNewgameButton = GameObject.Find ("bouton_nouvelle_partie_" + GameUtils.GetLangInitials());
		onContinueButton = GameObject.Find ("bouton_reprendre_partie_" + GameUtils.GetLangInitials());
		
		GameObject.Find ("fond_nouvelle_partie").renderer.material.mainTexture = 
			Resources.Load (GameUtils.ToLangFile ("pages/page_new_game")) as Texture;
		
		onNewgameButton.collider.enabled = true;
		onContinueButton.collider.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		scrPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		ray = Camera.main.ScreenPointToRay (scrPoint);
		
		// Both highlights are switched off first so a button only stays lit while the pointer is
		// on it.
		onNewgameButton.renderer.enabled = false;
		onContinueButton.renderer.enabled = false;
		
		if (Physics.Raycast (ray, out hit)) 
		{
			if (hit.collider.name == onNewgameButton.name)
			{
				onNewgameButton.renderer.enabled = true;
			}
			else if (hit.collider.name == onContinueButton.name)
			{
				onContinueButton.renderer.enabled = true;
			}
			
			// GetMouseButton is true on every frame the button is held, so this block repeats;
			// audioFlag plays the click once and the fade callback is simply reassigned.
			if (Input.GetMouseButton(0)) 
			{
				if (hit.collider.name == onNewgameButton.name)
				{
					PlayerPrefs.DeleteAll();
				}
				
				if (audioFlag)
				{
					mainAudioSource.PlayOneShot (soundClick);
					audioFlag = false;
				}
				
				FadeCS fade = Camera.main.GetComponent<FadeCS>();
				fade.fadingSpeed = 0.7f;
				fade.functionToCall = delegate() {
					Application.LoadLevel ("menu");
				};
			}
		}
	}
}
