/*
 * Builds the level-selection grid at startup and handles hover and clicks on it each frame. Each
 * of the twelve cells gets an off and an on button sprite, plus either a lock overlay or a side
 * item showing the saved stars, depending on the highest unlocked level in PlayerPrefs. Hovering
 * hides the off sprite, leaving the on sprite at the same spot; clicking an unlocked cell hands
 * its index to GameSettings.loadSettingsAndGo, which fades into the level.
 */
using System.Collections.Generic;
using UnityEngine;

/// 
/// MONO BEHAVIOR : Used to extends class and get basic function to an object (such as Start(), Update(), etc...)
/// 
public class MainMenuSceneBehavior : MonoBehaviour {
	
	public int images_per_rows = 4;
	public int cell_height = 47;
	public int cell_width = 60;
	
	private RaycastHit hit;
	
	private Vector3 scrPoint;
	private Ray ray;
	
	//FX & soundNextPrev
	private static AudioClip soundClick;
	private static AudioSource mainAudioSource;
	private static bool audioFlag;
	
	private List<GameObject> levelButtonOff;
	private int lastUnlockedLevel;
	
	void Start () {
		
		GameObject.Find ("selection_repas_txt").renderer.material.mainTexture = 
			Resources.Load (GameUtils.ToLangFile ("pages/selection_de_votre_repas")) as Texture;
		
		lastUnlockedLevel = PlayerPrefs.GetInt ("lastUnlockedLevelId", 0);
		
		audioFlag = true;
		soundClick = Resources.Load ("Sounds/click") as AudioClip;
		mainAudioSource = Camera.main.GetComponent<AudioSource>();
		FadeCS fade = Camera.main.GetComponent<FadeCS>();
		fade.fadingSpeed -= 0.7f;
		
		levelButtonOff = new List<GameObject>();

		GameObject grid = new GameObject();
		grid.name = "levelGrid";
		grid.transform.position = new Vector3(150,25, 0);

		for (int i = 0 ; i < 12 ; i++)
		{
			// Cells fill each row leftward from the grid origin: with 4 per row, width 60 and
			// height 47, cell 5 sits at (-120, -47).
			Vector3 pos = new Vector3 (-cell_width * (i % images_per_rows + 1), -Mathf.FloorToInt((float)i / images_per_rows) * cell_height, 0);

			GameObject go;

			// Levels 0 to 3 use their own prefabs and textures; later cells reuse level 1's
			// assets.
			if (i <= 3)
			{
				go = Instantiate (Resources.Load("menuElements/level" + i + "Button_off")) as GameObject;
				// Two-digit names such as level05Button_off are what Update compares against to
				// find the clicked level.
				go.name = "level" + i.ToString("D2") + "Button_off";
				go.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("menuElements/boutton_parcours_" + i + "off")) as Texture;
				go.transform.parent = grid.transform;
				go.transform.localPosition = pos;
				levelButtonOff.Add(go);

				go = Instantiate (Resources.Load("menuElements/level" + i + "Button_on")) as GameObject;
				go.name = "level" + i.ToString("D2") + "Button_on";
				go.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("menuElements/boutton_parcours_" + i + "on")) as Texture;
				go.transform.parent = grid.transform;
				go.transform.localPosition = pos + new Vector3(0,0,-10);
			}
			else
			{
				go = Instantiate (Resources.Load("menuElements/level1Button_off")) as GameObject;
				go.name = "level" + i.ToString("D2") + "Button_off";
				go.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("menuElements/boutton_parcours_1off")) as Texture;
				go.transform.parent = grid.transform;
				go.transform.localPosition = new Vector3(-cell_width * (i % images_per_rows + 1), -Mathf.FloorToInt((float)i / images_per_rows) * cell_height, 0);
				levelButtonOff.Add(go);

				go = Instantiate (Resources.Load("menuElements/level1Button_on")) as GameObject;
				go.name = "level" + i.ToString("D2") + "Button_on";
				go.renderer.material.mainTexture = Resources.Load(GameUtils.ToLangFile("menuElements/boutton_parcours_1on")) as Texture;
				go.transform.parent = grid.transform;
				go.transform.localPosition = pos + new Vector3(0,0,-10);
			}

			// Cells past the highest unlocked index get a lock overlay; the others get a star
			// display placed at the on button's world position.
			if (i > lastUnlockedLevel)
			{
				go = Instantiate (Resources.Load("menuElements/levelLocked")) as GameObject;
				go.name = "levelLocked" + i.ToString("D2");
				go.transform.parent = grid.transform;
				go.transform.localPosition = pos + new Vector3(0,0,10);
			}
			else 
			{
				GameObject level = Instantiate (Resources.Load("menuElements/levelButtonSideItem"), go.transform.position, Quaternion.identity) as GameObject;
				level.name = "levelButtonSideItem" + i.ToString();
				
				if (GameSettings.debugMode)
					Debug.Log ("starsForLevel" + i.ToString() + " : " + PlayerPrefs.GetInt ("starsForLevel" + i.ToString()));
				
				int stars = PlayerPrefs.GetInt ("starsForLevel" + i.ToString());
				
				// Disable stars
				if (stars == 0)
					GameObject.Find("levelButtonSideItem" + i.ToString() + "/etoile").renderer.enabled = false;
				// Stars are hidden from the top down: 0 hides all three, 1 hides etoile_2 and
				// etoile_3, 2 hides only etoile_3, and 3 keeps all.
				if (stars == 0 || stars == 1)
					GameObject.Find("levelButtonSideItem" + i.ToString() + "/etoile_2").renderer.enabled = false;
				if (stars >= 0 && stars <= 2)
					GameObject.Find("levelButtonSideItem" + i.ToString() + "/etoile_3").renderer.enabled = false;
			}
		}
		
	}
	
	void Update () {
		
		scrPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		ray = Camera.main.ScreenPointToRay (scrPoint);
		
		foreach (GameObject btn in levelButtonOff)
		{
			// Restores every off sprite each frame so only the currently hovered one stays hidden.
			btn.renderer.enabled = true;
		}

		if (Physics.Raycast (ray, out hit) 
		    && hit.collider.name.Contains ("Button_off")
		    ) 
		{
			hit.collider.gameObject.renderer.enabled = false;
			if (Input.GetMouseButton(0))
			{
				// Only indices up to lastUnlockedLevel are matched, so clicks on locked cells do
				// nothing; while the button is held this reruns each frame, and audioFlag limits
				// the click sound to one play.
				for (int i = 0 ; i <= lastUnlockedLevel ; i++) 
				{
					if (hit.collider.name == "level" + i.ToString("D2") + "Button_off")
					{
						GameSettings.loadSettingsAndGo(i);
						if (audioFlag)
						{
							audioFlag = false;
							mainAudioSource.PlayOneShot (soundClick);
						}
						break;
					}
				}
			}
		}
	}
}
