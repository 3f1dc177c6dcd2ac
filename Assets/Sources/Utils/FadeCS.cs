/*
 * Draws a full-screen texture whose alpha moves by fadingSpeed per second, clamped to 0..1; when
 * alpha reaches the end it is heading for, functionToCall runs once and is cleared, which scenes
 * use to load the next scene.
 */
using UnityEngine;

public class FadeCS : MonoBehaviour {
	
	public Texture2D texture;
	public float fadingSpeed;
	public float alpha = 0;
	public delegate void callBack();
	public callBack functionToCall;
	
	public int drawDepth = -1000;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()  {
		alpha += fadingSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), texture);
		if ((alpha == 1 && fadingSpeed > 0) || (alpha == 0 && fadingSpeed < 0)) {
			if (functionToCall != null)
			{
				functionToCall();
				functionToCall = null;
			}
		}
	}
}
