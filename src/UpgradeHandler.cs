/*
 * Truck selection screen. Next and Prev step a shared index through the trucks, and each step
 * tweens the camera to that truck's camera point, refreshes the price and picks Select or Buy from
 * the saved unlock string. Buying deducts the price from the saved coins and writes '1' into that
 * truck's slot of the unlock string. Without enough coins the purchase is handed to the ad
 * manager. Select stores the index and loads the play scene after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpgradeHandler : MonoBehaviour 
{
	public static UpgradeHandler instance;
	public GameObject[] ObjToTween;

	public GameObject[] myTrucksAry;
	/// <summary>
	/// Static, so the chosen index is shared across instances; Start resets it to 0 each time the
	/// screen loads.
	/// </summary>
	public static int truckIndex;
	public GameObject myCamera;
	public GameObject[] cameraPos;
	public GameObject nextBtn;
	public GameObject PrevBtn;
	public GameObject selectBtn;
	public GameObject buyBtn;
	public int[] truckPrice;
	public Text truckPriceText;
	public int totalTrucks;
	string truckBoughtString;
	public Text totalCoinstext;
	public GameObject loadingPage;
	public GameObject storePage;
	public string sceneToLoad;

	void OnEnable()
	{
		for (int i = 0; i <= ObjToTween.Length-1; i++) 
		{
			iTween.MoveFrom(ObjToTween[i].gameObject,iTween.Hash("x",-1500,"time",1,"easetype",iTween.EaseType.easeInOutBack));
		}
	}
	void Awake(){
		instance = this;
	}
	void Start () 
	{
		truckIndex = 0;
		MovecameraToTruckPos ();
		UpdateTotalCoins ();
        AdManager.instance.RunActions(AdManager.PageType.Upgrade, 1, 0);
    }

	void TweenAllobj()
	{
		
	}

	public void Upgrade_BackBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		loadingPage.SetActive (true);
		Invoke ("OpenMenu", 2);
	}
	void OpenMenu()
	{
		SceneManager.LoadScene ("0_MenuScene");
	}



	public void UpdateTotalCoins()
	{
		totalCoinstext.text = "" + GameEnums.TotalCoins;
		Debug.Log ("total coins::" + GameEnums.TotalCoins);
	}

	public void nextBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		// With totalTrucks = 5 the index stops at 4, so totalTrucks must not exceed the lengths of
		// the truck, camera-point and price arrays.
		if (truckIndex>=totalTrucks-1) 
		{
			return;
		}
		truckIndex ++;
		MovecameraToTruckPos ();
		StartCoroutine(DisableAndEnableAllUI (0.2f));
	}
	public void PrevbtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		if (truckIndex==0) 
		{
			return;
		}
		truckIndex--;
		Debug.Log ("truckindexonprev clicked::"+truckIndex);
		MovecameraToTruckPos ();
		StartCoroutine(DisableAndEnableAllUI (0.2f));
		// Index 0 is given Select here without reading the unlock string, overriding the check
		// made during the camera move.
		if (truckIndex == 0)
		{
			selectBtn.SetActive (true);
			buyBtn.SetActive (false);
		}

	}

	public void MovecameraToTruckPos()
	{
		Debug.Log ("truck index::"+truckIndex);
		myTrucksAry [truckIndex].SetActive (true);
		iTween.MoveTo (myCamera.gameObject, iTween.Hash ("x", cameraPos [truckIndex].transform.position.x, "y", cameraPos [truckIndex].transform.position.y, "z", cameraPos [truckIndex].transform.position.z, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (myCamera.gameObject, iTween.Hash ("x", cameraPos [truckIndex].transform.eulerAngles.x, "y", cameraPos [truckIndex].transform.eulerAngles.y, "z", cameraPos [truckIndex].transform.eulerAngles.z,"time",1));
		TruckUnlockCheck (truckIndex);
		// The price text updates half a second into the 1 s camera move.
		Invoke ("AssignTruckPrice",0.5f);

	}

	/// <summary>
	/// Hides the tweened UI after 0.1 s while the camera moves and shows it again 1.05 s later,
	/// about when the 1 s tween ends.
	/// </summary>
	IEnumerator DisableAndEnableAllUI(float waittime)
	{
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i <= ObjToTween.Length-1; i++) 
		{
			ObjToTween [i].SetActive (false);

		}
		yield return new WaitForSeconds(1.05f);
		for (int i = 0; i <= ObjToTween.Length-1; i++) 
		{
			ObjToTween [i].SetActive (true);

		}
	}

	public void AssignTruckPrice()
	{
		truckPriceText.text = "" + truckPrice [truckIndex];
	}


	public  void TruckUnlockCheck(int _index)
	{
		// The argument is overwritten with truckIndex, so the current truck is always checked.
		// VehiclesUnlocked holds one character per truck: with "1010", index 2 is '1' and shows
		// Select, while index 1 shows Buy.
		_index = truckIndex;
		Debug.Log ("Inddexis::"+_index);
		truckBoughtString = GameEnums.VehiclesUnlocked;
		if (truckBoughtString.Substring (_index, 1) == "1") 
		{
			Debug.Log ("array in carunlockcheck111111111111::" + GameEnums.VehiclesUnlocked + "truck brought index::" + truckBoughtString.Substring(_index)+"_index:"+_index);
			selectBtn.SetActive (true);
			buyBtn.SetActive (false);

		} 
		else {
			Debug.Log ("array in carunlockcheck2222222222222::" + GameEnums.VehiclesUnlocked + "truck brought index::" + truckBoughtString.Substring(_index) + "_index:" + _index);
			selectBtn.SetActive (false);
			buyBtn.SetActive (true);
			}

			
	}

	public void BuyBtnClick(int index)
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		// Works on truckBoughtString as cached by the last TruckUnlockCheck, and the passed index
		// is replaced by truckIndex.
		char[] array = truckBoughtString.ToCharArray ();
		index = truckIndex;
		if (truckPrice[index] <= GameEnums.TotalCoins)
		{
			
			Debug.Log ("temop char::" + index);
			array [index] = '1';
			GameEnums.LatestLevelUnlocked = index;
			Debug.LogError ("Latest car unlocked at buying::" + GameEnums.LatestLevelUnlocked);
			// For example, 1200 coins and a price of 500 leave 700.
			int amount = GameEnums.TotalCoins-truckPrice [index];
			GameEnums.TotalCoins = amount;
			UpdateTotalCoins ();
			// The string is rebuilt from the edited characters and then rechecked, so the Buy
			// button turns into Select.
			GameEnums.VehiclesUnlocked = "";
			foreach (char c in array) {
				GameEnums.VehiclesUnlocked += c.ToString ();

			}
			Debug.Log ("vehicle unlockd:::::" + GameEnums.VehiclesUnlocked);
			TruckUnlockCheck (truckIndex);
		} 

		else 
		{
			Debug.Log ("show store here");            
            AdManager.instance.BuyItem(1,false, null);
		}
	}

	public void SelectBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		// Both saved selections are set to the index before the play scene loads 1.5 s later.
		GameEnums.selectedTruck = truckIndex;
		GameEnums.currentVehicleNum = truckIndex;
		loadingPage.SetActive (true);
		Invoke ("LoadPlayarea", 1.5f);
	}
	void LoadPlayarea()
	{
		SceneManager.LoadScene (sceneToLoad);
	}



	public void StoreBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		storePage.SetActive (true);
	}

	public void Store_BackBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
		storePage.SetActive (false);
	}
	public void UnlockAlltrucksBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play ();
        AdManager.instance.BuyItem(1,true, null);
    }

	public void CheckTruckPurchased(int _index)
	{
		TruckUnlockCheck (_index);
	}
}
