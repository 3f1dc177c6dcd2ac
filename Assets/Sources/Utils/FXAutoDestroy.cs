/*
 * Destroys its object once its particle system is no longer alive when destructionTimer is 0, or
 * otherwise after destructionTimer seconds since Start.
 */
using UnityEngine;

public class FXAutoDestroy : MonoBehaviour {
	
	private ParticleSystem self;
	public float destructionTimer;
	private float startTimer;
	
	void Start () {
		if (destructionTimer == 0) {
			self = this.GetComponent<ParticleSystem>();
		} else {
			startTimer = Time.time;
		}
	}
	
	void Update () {
		if (destructionTimer == 0) {
			if (!self.IsAlive ()) {
				Destroy(this.gameObject);
			}
		} else {
			if (Time.time - startTimer > destructionTimer) {
				Destroy(this.gameObject);
			}
		}
	}
}
