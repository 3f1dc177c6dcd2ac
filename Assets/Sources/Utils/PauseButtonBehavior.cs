/*
 * Drives a pause toggle through ButtonBehavior callbacks, with paused mirroring
 * boardBehavior.freeze. Hovering sets boardBehavior.canshoot to false and leaving sets it back to
 * true; while paused, the pause sprites replace the play ones. Update calls play.Update itself.
 */
using UnityEngine;

public class PauseButtonBehavior : MonoBehaviour {

	public ButtonBehavior play;
	public GameObject pause;
	public GameObject pauseOver;
	public GameObject pauseClicked;

	public bool paused {
		get {
			return boardBehavior.freeze;
		}
		set {
			boardBehavior.freeze = value;
		}
	}
	void Start () {
		play.Out = isOut;
		play.Over = isOver;
		play.Click = isClicked;
	}

	public void isOut(GameObject button)
	{
		boardBehavior.canshoot = true;
		if (paused) {
			play.button.renderer.enabled = false;
			pause.renderer.enabled = true;
			pauseClicked.renderer.enabled = false;
			pauseOver.renderer.enabled = false;
		}
	}

	public void isOver(GameObject button)
	{
		boardBehavior.canshoot = false;

		if (paused) {
			play.buttonOver.renderer.enabled = false;
			pause.renderer.enabled = false;
			pauseClicked.renderer.enabled = false;
			pauseOver.renderer.enabled = true;
		}
	}

	public void isClicked(GameObject button)
	{
		paused = !paused;
	}
	
	// Update is called once per frame
	void Update () {
		play.Update ();
	}

}
