/*
 * Drives a mouse-hover/click button by raycasting from the main camera through the cursor each
 * frame and swapping which of up to three renderers (base, over, clicked) is shown. Callers hook
 * in by assigning delegates to Over, Out and Click, and each delegate receives this GameObject.
 * The state field records the last phase, so renderer swaps and callbacks run only when the phase
 * changes, not on every frame.
 */
using UnityEngine;

public class ButtonBehavior : MonoBehaviour {
	public GameObject button;
	public GameObject buttonOver;
	public GameObject buttonClicked;
	private ifMouseOver mOver;
	private ifMouseOut mOut;
	private ifClick click;
	/// <summary>
	/// State starts at 0, so on the first frame with the cursor elsewhere the out branch still runs
	/// once and fires the out callback.
	/// </summary>
	private int state;
	//0 nothing
	//1 clicked
	//2 over
	//3 out

	public ifMouseOver Over {
		// Getters always return null, so a delegate can be assigned but never read back or chained
		// with +=.
		get { return null; }
		set { mOver = value;}
	}

	public ifMouseOut Out {
		get { return null; }
		set { mOut = value; }
	}

	public ifClick Click {
		get { return null; }
		set { click = value; }
	}

	// Use this for initialization
	void Start () {
		
		// A MeshCollider is added if none exists, and any collider is forced to be a trigger so it
		// still takes raycasts without physical contact.
		if (this.collider == null) {
			Debug.LogWarning ("add collider to " + this.name);
			this.gameObject.AddComponent<MeshCollider>();
			this.collider.isTrigger = true;
		}
		if (!this.collider.isTrigger) {
			Debug.LogWarning("set isTrigger = true to " + this.name);
			this.collider.isTrigger = true;
		}
		if (button == null) {
			this.button = this.gameObject;
			Debug.LogWarning("button (off) set to " + this.name);
		}
	}
	
	// Update is called once per frame
	public void Update () {

		// A disabled collider skips all handling, leaving renderers and state frozen as they were.
		if (! this.collider.enabled) {
			return;
		}

		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z));

		//check what is ray hitting
		if (Physics.Raycast (ray, out hit)) {
						// Matching compares collider names, not references, so any collider with
						// the same name counts as this button.
						if (hit.collider.name == collider.name) {
								// After a click, the next frame without a fresh press falls to the
								// hover branch, so state goes from 1 to 2 and the over callback
								// fires again.
								if (state != 1 && Input.GetMouseButtonDown (0)) {
										state = 1;

										if (buttonClicked != null) {
												button.renderer.enabled = false;
												if (buttonOver != null) {
														buttonOver.renderer.enabled = false;
												}
												buttonClicked.renderer.enabled = true;
										}
										if (click != null) {
												click (this.gameObject);
										}

								} else if (state != 2) {
										state = 2;

										if (buttonOver != null) {
												button.renderer.enabled = false;
												buttonOver.renderer.enabled = true;
												if (buttonClicked != null) {
														buttonClicked.renderer.enabled = false;
												}
										}
										if (mOver != null) {
												mOver (this.gameObject);
										}
								}


						} else if (state != 3) {
								state = 3;

								button.renderer.enabled = true;
								if (buttonOver != null) {
										buttonOver.renderer.enabled = false;
								}
								if (buttonClicked != null) {
										buttonClicked.renderer.enabled = false;
								}
								if (mOut != null) {
										mOut (this.gameObject);
								}
						}

		} //no hit at all
		else if (state != 3) {
						// The no-hit path repeats the out handling above: the base renderer is
						// shown, the others are hidden, and the out callback is called once.
						state = 3;

						button.renderer.enabled = true;
						if (buttonOver != null) {
								buttonOver.renderer.enabled = false;
						}
						if (buttonClicked != null) {
								buttonClicked.renderer.enabled = false;
						}
						if (mOut != null) {
								mOut (this.gameObject);
						}
		}

	}
}
