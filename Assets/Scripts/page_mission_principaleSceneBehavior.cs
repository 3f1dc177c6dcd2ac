/*
 * Sets up the page_mission_principale scene: a localized background, a click sound, a "next"
 * button picked by language suffix, and two objects moved to per-language spawn points. Each
 * second Update moves the bottom nutrient balls to the next texture in the cycle. Each frame it
 * also raycasts from the mouse to light the next button on hover. Holding the left button on it
 * plays the click once and hands the load of "intro" to the camera's FadeCS.
 */
using UnityEngine;

public class page_mission_principaleSceneBehavior : MonoBehaviour {
	
	
	private RaycastHit hit;
	private Vector3 scrPoint;
	private Ray ray;
	
	private GameObject BG;
	
	
	private static AudioClip soundClick;
	private static AudioSource mainAudioSource;
	/// <summary>
	/// Static, so it outlives this component; Start resets it, and the click can sound again each
	/// time the scene starts.
	/// </summary>
	private static bool isPlaying = false;
	
	private GameObject NextButton;

	public GameObject PhosphoreToMove;
	public GameObject MedicalToMove;

	public GameObject[] PhosphoreSpawnsPerLang;
	public GameObject[] MedicalSpawnsPerLang;

	public GameObject[] NutrimentBallGameObject_top;
	public GameObject[] NutrimentBallGameObject_bot;
	public Texture2D[] NutrimentBallTexture;
	private float timer;
	private int currentColor;

	// Use this for initialization
	void Start () 
	{
		timer = 0;

		BG = GameObject.Find("BG_page_mission_principale");
		BG.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("pages/page_mission_principale")) as Texture;
		
		soundClick = Resources.Load("Sounds/click") as AudioClip;
		mainAudioSource = camera.GetComponent<AudioSource>();
		
		NextButton = GameObject.Find("bouton_next_page_mission_"+GameUtils.GetLangInitials());
		NextButton.collider.enabled = true;
		NextButton.renderer.enabled = false;
		isPlaying = false;

		// GameSettings.langId indexes both spawn arrays, so each array needs an entry for every
		// language id in use.
		PhosphoreToMove.transform.position = PhosphoreSpawnsPerLang [GameSettings.langId].transform.position;
		MedicalToMove.transform.position = MedicalSpawnsPerLang [GameSettings.langId].transform.position;

		// Language id 1 shifts the bottom balls 5 units and the top balls 20.5 units toward
		// negative x.
		if (GameSettings.langId == 1) {
			foreach (GameObject go in (NutrimentBallGameObject_bot)) {
				go.transform.Translate(-5,0,0);
			}
			foreach (GameObject go in (NutrimentBallGameObject_top)) {
				go.transform.Translate(-20.5f,0,0);
			}

		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (timer < 1) {//update balls color each X second
			timer += Time.deltaTime;
		} else {
			// Wraps to 0 after the last texture: with 3 textures and currentColor starting at 0,
			// the bottom balls take index 1, 2, 0, 1, and so on. The top balls are never
			// retextured.
			currentColor = (currentColor + 1) % (NutrimentBallTexture.Length);
			foreach (GameObject ball in NutrimentBallGameObject_bot) {
				ball.renderer.material.mainTexture = NutrimentBallTexture [currentColor];
			}

			timer = 0;
		}
	
	
		// Hidden every frame and re-shown only while the ray hits the button, so moving off it
		// clears the highlight.
		NextButton.renderer.enabled = false;
		scrPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		ray = Camera.main.ScreenPointToRay(scrPoint);
		
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.name == NextButton.name)
			{
				NextButton.renderer.enabled = true;
				if(Input.GetMouseButton (0))
				{
					NextButton.renderer.enabled = false;
					if(!isPlaying)
					{
						mainAudioSource.PlayOneShot(soundClick);
						isPlaying = true;
					}
	
					FadeCS FadeCSD = Camera.main.GetComponent<FadeCS>();
					FadeCSD.fadingSpeed = 0.7f;
					
					FadeCSD.functionToCall = delegate { Application.LoadLevel("intro");};		
				}
			}
		}
	}
}
