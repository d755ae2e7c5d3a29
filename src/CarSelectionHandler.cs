/*
 * Runs the vehicle selection screen, which shows one model from carArray at a time. The static
 * carIndex picks the model, and carCostAry at the same index gives its price. Ownership is kept in
 * GameEnums.VehiclesUnlocked as a string with one '0' or '1' character per car, and CarUnlockCheck
 * reads it to toggle the select and buy buttons. Buying deducts coins and writes the string back.
 * Selecting stores carIndex in GameEnums.currentVehicleNum and loads sceneToLoad after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarSelectionHandler : MonoBehaviour {

    public static CarSelectionHandler Instance = null;

	public static int carIndex;
	public GameObject[] carArray;

	public Text totalCoinsText;
	public GameObject nextBtn;
	public GameObject prevBtn;
	public int[] carCostAry;

	public Text carCostText;
	public GameObject selectBtn;
	public GameObject buyBtn;
	private string vehicleBoughtString;
	public GameObject StorePage;

	public GameObject loadingPage;

	public GameObject unlockAllCarsBtn;

	public GameObject forcePurchaseObj;

	int latestLevelUnlocked;

	void Awake()
	{
        Instance = this;
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Upgrade, 1, 0);
		}

	}

	public GameObject[] scalingObjs;
	public float tweenDelay;
	void TweenUI(){
		for (int i = 0; i < scalingObjs.Length; i++) {
			iTween.ScaleFrom (scalingObjs[i].gameObject, iTween.Hash ("x", 0 , "y", 0 ,"islocal",true,"delay",tweenDelay,"easetype",iTween.EaseType.spring, "time", 0.5));
			// Each object starts 0.25 s after the previous one, so a tweenDelay of 0 gives delays
			// of 0, 0.25, 0.5 and so on.
			tweenDelay += 0.25f;
		}
	}

	// Use this for initialization
	void Start () {
		vehicleBoughtString = GameEnums.VehiclesUnlocked;
		// Opens on the last car bought, so LatestLevelUnlocked must be a valid index into both
		// carArray and carCostAry.
		carIndex = GameEnums.LatestLevelUnlocked;

		Debug.LogError ("Carindex::"+carIndex+" Cararray length::"+carArray.Length);
		Debug.LogError ("Latest car unlocked::"+GameEnums.LatestLevelUnlocked);

		UpdateCoinsText ();
		CarUnlockCheck(carIndex);

		if (GameEnums.VehiclesUnlocked == GameEnums.VehicleUnlockedRef) {
			unlockAllCarsBtn.SetActive (false);
		}

		vehicleBoughtString = GameEnums.VehiclesUnlocked;

		// With LevelsUnlocked at 3 and the second car (index 1) not owned, the screen jumps to
		// that car and shows forcePurchaseObj one second later.
		if (GameEnums.LevelsUnlocked == 3 && vehicleBoughtString.Substring (1, 1) == "0") {
			carIndex = 1;
			carArray [carIndex].SetActive (true);
			ShowCarPrice ();
			Invoke ("SetForcePurchase", 1.0f);	
		} 
		else {
			carArray [carIndex].SetActive (true);
			ShowCarPrice ();
		}

			
	}

	void SetForcePurchase(){
		CarUnlockCheck(carIndex);
		forcePurchaseObj.SetActive (true);
	}


	public void UpdateCoinsText(){
		totalCoinsText.text = string.Empty + GameEnums.TotalCoins;
	}

	public void NextBtnClicked(){
		Sound_Manager._instance.Sound_Button.Play ();
		// Stops at the last car: with 5 cars, carIndex stays at 4.
		if (carIndex >= carArray.Length - 1)
			return;

		prevBtn.SetActive (true);
		carIndex++;
		carArray [carIndex - 1].SetActive (false);
		// The car being hidden has its y reset to 1, so it reappears at that height.
		carArray [carIndex - 1].transform.position = new Vector3 (carArray [carIndex - 1].transform.position.x, 1, carArray [carIndex - 1].transform.position.z);
		carArray [carIndex].SetActive (true);
		ShowCarPrice ();
		CarUnlockCheck (carIndex);
	}

	public void PrevBtnClicked(){
		Sound_Manager._instance.Sound_Button.Play ();
		if (carIndex == 0)
			return;

		carIndex--;
		carArray [carIndex + 1].SetActive (false);
		carArray [carIndex + 1].transform.position = new Vector3 (carArray [carIndex + 1].transform.position.x, 1, carArray [carIndex + 1].transform.position.z);
		carArray [carIndex].SetActive (true);
		ShowCarPrice ();
		CarUnlockCheck (carIndex);
	}


	void ShowCarPrice(){
		carCostText.text = string.Empty + carCostAry [carIndex];
	}

	public void BackBtnClicked(){
		Sound_Manager._instance.Sound_Button.Play ();
		// carIndex is static, so it is reset to 0 before leaving the screen.
		carIndex = 0;
		loadingPage.SetActive (true);
		Invoke ("LoadLevelSelection", 1f);
	}

	public void LoadLevelSelection(){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("0_LevelSelection");
	}

	public string sceneToLoad;
	public void SelectBtnClicked(){
		Sound_Manager._instance.Sound_Button.Play ();
		GameEnums.currentVehicleNum = carIndex;
		loadingPage.SetActive (true);
		Invoke ("LoadPlayarea", 1.5f);
	}

	void LoadPlayarea(){
		UnityEngine.SceneManagement.SceneManager.LoadScene (sceneToLoad);
	}

	public void CheckCarPurchased(int _index){
		CarUnlockCheck(_index);
	}

	public void BuyBtnClick (int index)
	{
		Sound_Manager._instance.Sound_Button.Play ();
		char[] a = vehicleBoughtString.ToCharArray ();
		// The index argument is replaced by carIndex, so the car currently shown is the one
		// bought.
		index = carIndex;
		if (carCostAry [index] <= GameEnums.TotalCoins) {
			Debug.Log ("temop char::"+index);
			// The array a is a copy of the ownership string, and this car's character becomes '1'
			// only when coins cover the price.
			a [index] = '1';

			GameEnums.LatestLevelUnlocked = index;
			Debug.LogError ("Latest car unlocked at buying::"+GameEnums.LatestLevelUnlocked);
			int tempVar;
			tempVar = GameEnums.TotalCoins - carCostAry [index];
			GameEnums.TotalCoins = tempVar;

			UpdateCoinsText ();

			// The characters are joined back into GameEnums.VehiclesUnlocked; for example, "100"
			// becomes "110" after buying car 1.
			GameEnums.VehiclesUnlocked = string.Empty;		
			foreach (char element in a) {
				GameEnums.VehiclesUnlocked += element.ToString ();
			}
			Debug.Log ("vehicle unlockd:::::" + GameEnums.VehiclesUnlocked);
			CarUnlockCheck (carIndex);
			if (GameEnums.LevelsUnlocked == 3) {
				forcePurchaseObj.SetActive (false);
			}

		} else {
			Debug.Log ("show store here");
			// When coins fall short, BuyItem is called with 1 and false, while the unlock-all
			// button passes 1 and true.
			AdManager.instance.BuyItem (1, false, null);
		}
	}


	public void CarUnlockCheck(int _index){
		// The argument is overwritten with carIndex, and the string needs at least carIndex+1
		// characters for Substring to succeed.
		_index = carIndex;
		vehicleBoughtString = GameEnums.VehiclesUnlocked;
		if (vehicleBoughtString.Substring (_index, 1) == "1") {
			Debug.Log ("array in carunlockcheck111111111111::" + GameEnums.VehiclesUnlocked);
			selectBtn.SetActive (true);
			buyBtn.SetActive (false);
		} else {
			Debug.Log ("array in carunlockcheck2222222222222::" + GameEnums.VehiclesUnlocked);
			selectBtn.SetActive (false);
			buyBtn.SetActive (true);
		}
	}

	public void StoreBtnClicked(){
		Sound_Manager._instance.Sound_Button.Play ();
		StorePage.SetActive (true);
	}

	public void UnlockAlltrucksBtnClicked () {
		AdManager.instance.BuyItem (1, true, null);
	}
}
