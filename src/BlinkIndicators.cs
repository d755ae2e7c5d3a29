/*
 * Blinks this object's Image on and off every 0.35 seconds while enabled, with the indicator sound
 * playing. Enabling starts the cycle hidden, and disabling stops the sound and pending Invokes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkIndicators : MonoBehaviour {

	public static BlinkIndicators instance;

	void Awake(){
		instance = this;
	}

	void OnEnable(){
		BlinkOff ();
		Sound_Manager._instance.indicator_sound.Play ();
	}

	void OnDisable(){
		Sound_Manager._instance.indicator_sound.Stop ();
		CancelInvoke ();
	}

	public void BlinkOn(){
		this.gameObject.GetComponent<Image> ().enabled = true;
		Invoke ("BlinkOff", 0.35f);
	}

	public void BlinkOff(){
		this.gameObject.GetComponent<Image> ().enabled = false;
		Invoke ("BlinkOn", 0.35f);
	}
}
