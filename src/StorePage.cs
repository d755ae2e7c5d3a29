/*
 * Store screen that slides its panels in from the left when shown and closes on the back button.
 * On start it hides purchase buttons whose unlocks the saved game values already show as complete.
 */
using UnityEngine;


public class StorePage : MonoBehaviour {
	public static StorePage instance;

	public GameObject[] objToTween;
	public GameObject noAdsBtn;
	public GameObject unlockAllLevelsBtn;
	public GameObject unlockAllCarsBtn;
	public GameObject unlockAllBtn;


	void Awake(){
		instance = this;
	}
	void Start () 
	{
		if(GameEnums.VehiclesUnlocked==GameEnums.VehicleUnlockedRef)
        {
			noAdsBtn.SetActive (false);
			unlockAllCarsBtn.SetActive (false);
		}
		if(GameEnums.LevelsUnlocked==15)
		{
			noAdsBtn.SetActive (false);
			unlockAllLevelsBtn.SetActive (false);
		}
		// When both conditions hold, the bundle button is hidden as well; the two blocks above
		// have already hidden the other three.
		if(GameEnums.VehiclesUnlocked==GameEnums.VehicleUnlockedRef && GameEnums.LevelsUnlocked==15)
		{
			noAdsBtn.SetActive (false);
			unlockAllCarsBtn.SetActive (false);
			unlockAllLevelsBtn.SetActive (false);
			unlockAllBtn.SetActive (false);
		}
	}


	void OnEnable()
	{
		for (int i = 0; i <= objToTween.Length-1; i++) 
		{
			// MoveFrom starts each panel at x = -1500 and moves it back to its placed position
			// over 1 s, overshooting slightly with easeOutBack.
			iTween.MoveFrom (objToTween [i].gameObject, iTween.Hash ("x", -1500, "time", 1, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	public void BackBtnclicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		gameObject.SetActive (false);
	}



}
