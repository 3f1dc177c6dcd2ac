using UnityEngine;

public class myGUIText : MonoBehaviour {
		/// <summary>
		/// The default zero-size rect gives the label no area.
		/// </summary>
		public Rect positionRect = new Rect(0,0,0,0);
		public GUIStyle myStyle;
		public string myString;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI(){
		GUI.Label(positionRect, myString,myStyle);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
