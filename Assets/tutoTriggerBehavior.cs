using UnityEngine;

public class tutoTriggerBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerStay(Collider otherOne){
		
		// Find returns null when TutoElements is inactive, so on other levels no step advances.
		GameObject theTutoRoot = GameObject.Find("TutoElements");
		
		// si l'objet des tuto existe
		if(theTutoRoot != null){
            if (GameSettings.debugMode) Debug.Log(name);
			
			theTutoRoot.GetComponent<tutorialBehaviors>().nextStep();
		}
		
		// on le desactive pour pas etre triggé sur autre chose
		collider.enabled = false;
		
		
	}
}
