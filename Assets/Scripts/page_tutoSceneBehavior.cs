/*
 * Runs a four-page tutorial. Start finds the scene objects, lays the demo balls out relative to
 * shooter and blueBall1, builds a row of eleven ball prefabs under the third animation, and opens
 * page 0. Each frame Update animates only the current page's demo. It then raycasts from the mouse
 * to highlight the button under it, and on a click it turns a page forward or back or loads
 * "menu". switchPage keeps PageNumber in 0..3 and shows only that page's animation, text and
 * indicator; page 3 has an indicator but no animation, text or Update branch.
 */
using UnityEngine;
using System.Collections.Generic;

public class page_tutoSceneBehavior : MonoBehaviour 
{
	private  GameObject chelating;
	private  GameObject shooter;
	private  GameObject ball_phos1;
	private  GameObject ball_phos2;
	private  GameObject chelatingMotion;
	private  GameObject blueBall1;
	private  GameObject blueBall2;
	private  GameObject greenBall1;
	private  GameObject greenBall2;
	private  GameObject greenBall3;
	private  GameObject redBall1;
	/// <summary>
	/// Home position of the page-1 row; Update snaps the row back here once blueBall1 has drifted
	/// more than 130 units from it.
	/// </summary>
	private  Vector3 blueBall1InitPosition;
	
	/// <summary>
	/// The page-2 copies; being children of animations[2], they are shown and hidden with that
	/// animation by switchPage.
	/// </summary>
	private List<GameObject> typhoonBalls = new List<GameObject>();
	private  GameObject typhoonWormhole;
	private  GameObject typhoonReferenceBall;
	
	private  GameObject gameButtonNextPage;
	private  GameObject gameButtonPreviousPage;
	private  GameObject gameButtonContinuer;
	private  GameObject textPage1;
	private  GameObject textPage2;
	private  GameObject textPage3;
	/// <summary>
	/// Indexed by page 0..2; there is no entry for page 3.
	/// </summary>
	private  List<GameObject> animations = new List<GameObject>();
	private RaycastHit hit;
	private Vector3 scrPoint;
	private Ray ray;
	 /// <summary>
	 /// Current page, always kept in 0..3 by switchPage; Update picks its demo branch from it.
	 /// </summary>
	 private int PageNumber;

	// Use this for initialization
	void Start () 
	{
		chelating = GameObject.Find ("originalBall-Med");
		chelatingMotion = GameObject.Find ("chelatingMotion");
		shooter = GameObject.Find ("shooter");
		ball_phos1 = GameObject.Find ("ball_phos1");
		ball_phos2 = GameObject.Find ("ball_phos2");
		
		blueBall1 = GameObject.Find ("blueBall1");
		blueBall2 = GameObject.Find ("blueBall2");
		greenBall1 = GameObject.Find ("greenBall1");
		greenBall2 = GameObject.Find ("greenBall2");
		greenBall3 = GameObject.Find ("greenBall3");
		redBall1 = GameObject.Find ("redBall1");
		
		gameButtonNextPage = GameObject.Find ("buttonNextPage");
		gameButtonPreviousPage = GameObject.Find ("buttonPreviousPage");
		gameButtonContinuer = GameObject.Find ("buttonContinuer");
		textPage1 = GameObject.Find ("texte_page1_tuto");
		textPage2 = GameObject.Find ("texte_page2_tuto");
		textPage3 = GameObject.Find ("texte_page3_tuto");
		animations.Add(GameObject.Find ("animation1"));
		animations.Add(GameObject.Find ("animation2"));
		animations.Add(GameObject.Find ("animation3"));
		
		PageNumber = 0;
		
		typhoonWormhole = GameObject.Find ("typhoonWormhole");
		typhoonReferenceBall = GameObject.Find ("typhoonReferenceBall");

		// The reference ball is never drawn; it only supplies a position: where the typhoon balls
		// start, where they are reset to, and the depth their scale is measured against.
		typhoonReferenceBall.renderer.enabled = false;
		
		blueBall1InitPosition = blueBall1.transform.position;
		
		// chelating starts 13 units left of shooter, exactly on Update's visibility threshold
		// (strictly less than -13), so it stays hidden until its first 0.7 move. The ball_phos
		// pair sits 70 units left, 7 above and 7 below.
		chelating.transform.position = shooter.transform.position + new Vector3(-13,0,0);
		ball_phos1.transform.position = shooter.transform.position + new Vector3(-70,-7,0);
		ball_phos2.transform.position = shooter.transform.position + new Vector3(-70,7,0);
					
		blueBall2.transform.position = blueBall1.transform.position + new Vector3(-14,0,0);
		greenBall1.transform.position = blueBall1.transform.position + new Vector3(-28,0,0);
		greenBall2.transform.position = blueBall1.transform.position + new Vector3(-42,0,0);
		// greenBall3 starts 66 left of and 40 below blueBall1; Update raises it 0.3 per frame
		// toward the row.
		greenBall3.transform.position = blueBall1.transform.position + new Vector3(-66,-40,0);
		redBall1.transform.position = blueBall1.transform.position + new Vector3(-56,0,0);
		typhoonWormhole.transform.position = typhoonReferenceBall.transform.position + new Vector3(-160,0,0);
		
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Blue"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Green"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Red"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Phosphore"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Phosphore"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Blue"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Blue"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Green"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Red"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Phosphore"), Vector3.zero, Quaternion.identity));
		typhoonBalls.Add((GameObject)Object.Instantiate(Resources.Load("Balls/originalBall-Blue"), Vector3.zero, Quaternion.identity));
		
		// Each copy loses its ballBehavior component and is placed 14 units further left than the
		// one before: index 0 sits on the reference ball and index 10 sits 140 to its left, 20
		// short of the wormhole.
		for (int i = 0; i < typhoonBalls.Count; i++)
		{
			Object.Destroy(typhoonBalls[i].GetComponent<ballBehavior>());
			typhoonBalls[i].transform.position = typhoonReferenceBall.transform.position + new Vector3(-14 * i,0,0);
			typhoonBalls[i].transform.parent = animations[2].transform;
		}
		
		// With PageNumber 0 this computes (0 + 4 + 0) % 4 = 0, so it only applies page 0's
		// visibility.
		switchPage(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PageNumber == 0)			
		{
			// A fixed 0.7 units per frame with no Time.deltaTime, so the demo speed follows the
			// frame rate.
			chelating.transform.position += new Vector3(-0.7f,0,0);
			
			// Once 65 units from shooter, the ball jumps to 15 units right of it, and points and
			// explosion effects spawn on both ball_phos objects. From +15 it needs 41 frames at
			// 0.7 each to pass -13 and show again, then about 74 more to reach -65 and repeat.
			if(Vector3.Distance(chelating.transform.position, shooter.transform.position) >= 65)
			{
				chelating.transform.position = shooter.transform.position + new Vector3(15,0,0);
				Object.Instantiate(Resources.Load("GameFX/FX_500pts"), ball_phos1.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/phosExplosion1"), ball_phos1.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/phosExplosion2"), ball_phos1.transform.position, Quaternion.identity);

				Object.Instantiate(Resources.Load("GameFX/FX_500pts"), ball_phos2.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/phosExplosion1"), ball_phos2.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/phosExplosion2"), ball_phos2.transform.position, Quaternion.identity);

			}
			// chelating, chelatingMotion and both ball_phos objects are shown only while chelating
			// is more than 13 units left of shooter, so the jump to +15 hides them until the ball
			// comes back past the threshold.
			if(chelating.transform.position.x - shooter.transform.position.x < -13)
			{
				chelating.renderer.enabled = true;
				chelatingMotion.renderer.enabled = true;
				ball_phos1.SetActiveRecursively(true);
				ball_phos2.SetActiveRecursively(true);
			}
			else
			{
				chelating.renderer.enabled = false;
				chelatingMotion.renderer.enabled = false;
				ball_phos1.SetActiveRecursively(false);
				ball_phos2.SetActiveRecursively(false);
			}
			
		}
		else if(PageNumber == 1)
		{
			
			greenBall3.transform.position += new Vector3(0,0.3f,0);
			blueBall1.transform.position += new Vector3(-0.3f,0,0);
			
			
			// blueBall2 always trails blueBall1 by 14; the three balls behind it follow only while
			// greenBall1 is visible.
			blueBall2.transform.position = blueBall1.transform.position + new Vector3(-14,0,0);
			if(greenBall1.renderer.enabled == true)			
			{
				greenBall1.transform.position = blueBall1.transform.position + new Vector3(-28,0,0);
				greenBall2.transform.position = blueBall1.transform.position + new Vector3(-42,0,0);
				redBall1.transform.position = blueBall1.transform.position + new Vector3(-56,0,0);
			}
			else if(redBall1.transform.position.x - blueBall2.transform.position.x > -14)
			{
				redBall1.transform.position = blueBall2.transform.position + new Vector3(-14,0,0);
			}

			// greenBall3 rises 0.3 per frame, so from 40 below the row the hit fires after 100
			// frames, and from the reset offset of 45 below after about 117. Hiding greenBall1
			// also stops the group-follow branch above.
			if(greenBall3.transform.position.y - blueBall1.transform.position.y >= -10
				&& greenBall1.renderer.enabled == true)
			{
				Object.Instantiate(Resources.Load("GameFX/FX_100pts"), greenBall1.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/FX_100pts"), greenBall2.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/FX_100pts"), greenBall3.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/explosion"), greenBall1.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/explosion"), greenBall2.transform.position, Quaternion.identity);
				Object.Instantiate(Resources.Load("GameFX/explosion"), greenBall3.transform.position, Quaternion.identity);
				greenBall1.renderer.enabled = false;
				greenBall2.renderer.enabled = false;
				greenBall3.renderer.enabled = false;			
			}
			// At 0.3 per frame, 130 units take about 434 frames. Then the row is rebuilt,
			// greenBall3 restarts 71 left and 45 below, and all greens are shown again.
			if(Vector3.Distance(blueBall1.transform.position, blueBall1InitPosition) > 130)
			{
				blueBall1.transform.position = blueBall1InitPosition;
				
				
				blueBall2.transform.position = blueBall1.transform.position + new Vector3(-14,0,0);
				greenBall1.transform.position = blueBall1.transform.position + new Vector3(-28,0,0);
				greenBall2.transform.position = blueBall1.transform.position + new Vector3(-42,0,0);
				greenBall3.transform.position = blueBall1.transform.position + new Vector3(-71,-45,0);
				redBall1.transform.position = blueBall1.transform.position + new Vector3(-56,0,0);
				
				greenBall1.renderer.enabled = true;
				greenBall2.renderer.enabled = true;
				greenBall3.renderer.enabled = true;
			}
		
		}
		else if(PageNumber == 2)
		{
			for(int i = 0; i < typhoonBalls.Count; i++)
			{
				// Within 20 units of the wormhole, a ball's offset from it is rotated 10 degrees
				// about z and scaled by 0.95 each frame, then moved 1 unit toward negative z. This
				// spirals it inward and deeper. Farther away it just drifts 0.3 left.
				if(Vector3.Distance(typhoonBalls[i].transform.position, typhoonWormhole.transform.position) < 20)
				{
					typhoonBalls[i].transform.position = Quaternion.Euler(0,0,10) * 
						(typhoonBalls[i].transform.position - typhoonWormhole.transform.position) *     0.95f     + typhoonWormhole.transform.position + new Vector3(0,0,-1);
					}
				else
				{
					typhoonBalls[i].transform.position += new Vector3(-0.3f, 0, 0);
				}
				
				// Scale is 14 minus the depth difference over 50: level with the reference ball it
				// is 14, and 18 units deeper it is 14 - 0.36 = 13.64.
				typhoonBalls[i].transform.localScale = Vector3.one * (14 - (typhoonReferenceBall.transform.position.z - typhoonBalls[i].transform.position.z) / 50);
				// More than 18 units of depth difference sends the ball back to the reference
				// position, 160 units right of the wormhole, so the row keeps cycling.
				if(Mathf.Abs(typhoonReferenceBall.transform.position.z - typhoonBalls[i].transform.position.z) > 18)
				{
					
					typhoonBalls[i].transform.position = typhoonReferenceBall.transform.position;
				}
			}
		}
		
		scrPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		ray = Camera.main.ScreenPointToRay(scrPoint);
		
		// All three are hidden first and only the one under the cursor is re-enabled, which gives
		// the hover highlight.
		gameButtonNextPage.renderer.enabled = false;
		gameButtonPreviousPage.renderer.enabled = false;
		gameButtonContinuer.renderer.enabled = false;
		
		if(Physics.Raycast(ray, out hit))
		{
			switch(hit.collider.name)
			{
				case "buttonNextPage":
					gameButtonNextPage.renderer.enabled = true;break;
				case "buttonPreviousPage":
					gameButtonPreviousPage.renderer.enabled = true;break;
				case "buttonContinuer":
					gameButtonContinuer.renderer.enabled = true;break;
			}
			// GetMouseButtonDown is true only on the press frame, so one click turns one page
			// rather than one per frame held.
			if(Input.GetMouseButtonDown (0))
			{
				switch (hit.collider.name)
				{
					case "buttonNextPage":
						switchPage(1);break;
					case "buttonPreviousPage":
						switchPage(-1);break;
					case "buttonContinuer":
						// Unlike the other scenes' buttons, this loads at once without going
						// through FadeCS.
						Application.LoadLevel("menu");break;
				}
			}
		}
	}
	
	public void switchPage(int progression)
	{
		
		// Adding 4 keeps the result non-negative for a backward step: from page 0, (0 + 4 - 1) % 4
		// = 3, and from page 3, (3 + 4 + 1) % 4 = 0.
		PageNumber = (PageNumber + 4 + progression) % 4;
		
		// Everything is turned off before the switch enables one page's set, so two pages never
		// show at once.
		animations[0].SetActiveRecursively(false);
		animations[1].SetActiveRecursively(false);
		animations[2].SetActiveRecursively(false);
		
		textPage1.renderer.enabled = false;
		textPage2.renderer.enabled = false;
		textPage3.renderer.enabled = false;
		
		GameObject.Find("pageIndicator1").renderer.enabled = false;
		GameObject.Find("pageIndicator2").renderer.enabled = false;
		GameObject.Find("pageIndicator3").renderer.enabled = false;
		GameObject.Find("pageIndicator4").renderer.enabled = false;
		
		switch (PageNumber)
		{
		case 0:
			animations[0].SetActiveRecursively(true);
			GameObject.Find("pageIndicator1").renderer.enabled = true;
			textPage1.renderer.enabled = true;
			break;
		case 1:
			animations[1].SetActiveRecursively(true);
			GameObject.Find("pageIndicator2").renderer.enabled = true;
			textPage2.renderer.enabled = true;
			break;
		case 2:
			animations[2].SetActiveRecursively(true);
			GameObject.Find("pageIndicator3").renderer.enabled = true;
			textPage3.renderer.enabled = true;
			break;
		// Page 3 has no animation or text object, only its indicator.
		case 3:
			GameObject.Find("pageIndicator4").renderer.enabled = true;
			break;
		}
	}
}
