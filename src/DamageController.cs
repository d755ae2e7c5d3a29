/*
 * Tracks truck health on a slider and runs a repair flow when the health runs out. TruckDamage
 * subtracts damageRate from totalDamage. At zero it stops the level timer, and one second later it
 * shows the damage panel and makes the truck's Rigidbody kinematic. Continuing fills repairSlider
 * in Update until it reaches 10, which reveals the Okay button. Okay hides the panels and restarts
 * the timer, and half a second later it resets health to 10 and releases the truck.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DamageController : MonoBehaviour {

	public static DamageController instance;


	public Slider damageSlider;
	public float damageRate;
	public float totalDamage;

	public GameObject damageObj;
	public GameObject damage_RepairingObj;
	public GameObject damage_PromptObj;

	void Awake(){
		instance = this;
	}
	void Start () {
		damageSlider.maxValue = totalDamage;
	}

	public void TruckDamage(){
		totalDamage = totalDamage - damageRate;
		damageSlider.value = totalDamage;
		if (totalDamage <= 0) {
			print ("truck is damaged..repair the truck immediately");
			LevelManager.instance.startTimer = false;
			Invoke ("SetDamageObjActive", 1.0f);
		}
	}

	public Slider repairSlider;
	bool repairVehicleNow;
	public GameObject OkayBtn;

	void Update(){
		if (repairVehicleNow) {
			repairSlider.value += 0.025f;
			// At 0.025 per frame the slider takes 400 frames to reach 10, provided its maximum is
			// at least 10.
			if (repairSlider.value >= 10 ) {
				repairVehicleNow = false;
				OkayBtn.SetActive (true);
			}
		}
	}

	void SetDamageObjActive(){
		damageObj.SetActive (true);
		GameManager.instance.myTruck.GetComponent<Rigidbody> ().isKinematic = true;
	}

	public void CancelBtnClicked(){
		GameManager.instance.myTruck.GetComponent<Rigidbody> ().isKinematic = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("0_LevelFail");
	}

	public void Damage_ContinueBtnclicked(){
		damage_PromptObj.SetActive (false);
		damage_RepairingObj.SetActive (true);
		repairVehicleNow = true;
	}

	public void Damage_OkaybtnClicked(){
		damage_PromptObj.SetActive (false);
		damage_RepairingObj.SetActive (false);
		damageObj.SetActive (false);
		LevelManager.instance.startTimer = true;
		Invoke ("ResetDamage", 0.5f);
	}

	void ResetDamage(){
		repairSlider.value = 0;
		totalDamage = 10;
		damageSlider.value = totalDamage;
		GameManager.instance.myTruck.GetComponent<Rigidbody> ().isKinematic = false;
	}
}
