using UnityEngine;

public class GameUtils : MonoBehaviour {

	/// <summary>
	/// Espace optimale separant deux boules de même couleur
	/// </summary>
	/// <returns>
	/// Distance optimale separant deux boules sur spline
	/// </returns>
	/// <param name="ball1">
	/// Premiere Boule
	/// </param>
	/// <param name="ball2">
	/// Deuxieme Boule
	/// </param>
	public static float getBallSpacing(GameObject ball1, GameObject ball2)
	{
		// For example, sizes 1 and 1 at speed 0.2 give 10.
		return (ball1.GetComponent<ballBehavior>().size + ball2.GetComponent<ballBehavior>().size) / GameSettings.LevelSettings.trajectoryGranulometry;
	}

	/// <summary>
	/// Espace optimale separant deux boules de même couleur
	/// </summary>
	/// <returns>
	/// Distance optimale separant deux boules sur spline
	/// </returns>
	/// <param name="ball1OnBoardId">
	/// Numero d'identification de la premiere boule
	/// </param>
	/// <param name="ball2OnBoardId">
	/// Numero d'identification de la deuxieme boule
	/// </param>
	public static float getBallSpacing(int ball1OnBoardId, int ball2OnBoardId)
	{
		return getBallSpacing (boardBehavior.onBoardBallPopulation[ball1OnBoardId], boardBehavior.onBoardBallPopulation[ball2OnBoardId]);
	}

	/// <summary>
	/// Calcule l'ecart existant entre deux boules
	/// </summary>
	/// <returns>
	/// Grandeur de cet ecart
	/// </returns>
	/// <param name="ball1OnBoardId">
	/// Numero d'identification de la premiere boule
	/// </param>
	/// <param name="ball2OnBoardId">
	/// Numero d'identification de la deuxieme boule
	/// </param>
	public static int getBallsRelative(int ball1OnBoardId, int ball2OnBoardId)
	{
		// For example, positions 30 and 18 with a spacing of 10 give 12 - 10 = 2. A negative
		// result means the balls are closer than the spacing.
		int place = System.Math.Abs (boardBehavior.onBoardBallPopulation[ball1OnBoardId].GetComponent<ballBehavior>().positionOnSpline - boardBehavior.onBoardBallPopulation[ball2OnBoardId].GetComponent<ballBehavior>().positionOnSpline); 

		int space = Mathf.RoundToInt(getBallSpacing (ball1OnBoardId, ball2OnBoardId));

		return place - space;
	}

	public static bool isClickOn(string gameObjectName) {
		Vector3 pointInWorld = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Ray ray = Camera.main.ScreenPointToRay (pointInWorld);
		
		RaycastHit hit;
		// Contains matches substrings, and only the first collider hit is tested.
		if (Physics.Raycast (ray, out hit) 
		    && hit.collider.name.Contains (gameObjectName)
		    && Input.GetMouseButton(0)
		    )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Also true while only hovering. No mouse button is checked.
	/// </summary>
	public static bool isOn(GameObject collider) {
		return isOn (collider.name);
	}

	public static bool isOn(string gameObjectName) {
		Vector3 pointInWorld = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Ray ray = Camera.main.ScreenPointToRay (pointInWorld);
		
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit) 
		    && hit.collider.name.Contains (gameObjectName)
		    )
		{
			return true;
		}
		
		return false;
	}

	public static readonly string[] LangInitials = new string[]{"en", "fr"};

	public static string GetLangInitials(int lang)
	{
		// Any out-of-range id falls back to "en".
		if (lang >= LangInitials.Length || lang < 0) return LangInitials[0];
		
		return LangInitials[lang];
	}

	public static string GetLangInitials()
	{
		return GetLangInitials (GameSettings.langId);
	}

	public static string LANG_PATH = "texturesLangues";

	public static string ToLangFile(string fileName)
	{
		// For example, "pages/page_new_game" with langId 1 gives
		// "texturesLangues/pages/page_new_game_fr".
		return LANG_PATH + "/" + fileName + "_" + GetLangInitials ();
	}

	public static string secondsToTime(float seconds)
	{
		// For example, 125.7 s gives "02:05". Minutes are not capped, so 6000 s gives "100:00".
		int milliseconds = Mathf.FloorToInt (seconds * 1000);
		
		int sec = milliseconds / 1000;
		milliseconds %= 1000;
		
		int min = sec / 60;
		sec %= 60;
		
		return string.Format ("{0:00}:{1:00}", min, sec);
	}



}
