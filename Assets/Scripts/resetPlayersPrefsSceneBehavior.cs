using UnityEngine;

public class resetPlayersPrefsSceneBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Erases every saved key before returning to the logo scene.
		PlayerPrefs.DeleteAll();
		Application.LoadLevel("page_logo");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
