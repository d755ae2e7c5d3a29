/*
 * Gives a UI Image press feedback: pointer-down punches its scale. FillEffect can tween the
 * Image's fill amount through iTween, which calls changeVal on each update.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonClickEffect : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

	Image _img;

	// Use this for initialization
	void Start () {
		_img = GetComponent<Image> ();
	}

	public IEnumerator FillEffect(float fromVal, float to, float time, float delay,iTween.EaseType _ease){
		if (_img) {
			iTween.ValueTo (this.gameObject,
				iTween.Hash ("from", fromVal,
					"to", to,
					"time", time,
					"easetype", _ease, 
					"onupdate", "changeVal", "onupdatetarget", this.gameObject));				
		}

		yield return new WaitForEndOfFrame ();
	}

	public void changeVal(float val){
		_img.fillAmount = val;	
	}

	public void OnPointerDown(PointerEventData eventData){
		// Skips the punch while any iTween is already on this object or the Image ignores
		// raycasts, so presses during a running tween don't stack.
		if (this.gameObject.GetComponent<iTween> () || !GetComponent<Image> ().raycastTarget) {
			return;
		} else {
			iTween.PunchScale (this.gameObject,iTween.Hash("y",0.5f,"time", 0.2f));			
		}
	}

	public void OnPointerUp(PointerEventData eventData){
	}


}
