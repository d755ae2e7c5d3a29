/*
 * Tracks the player truck's fuel, shows it on a slider and runs the refuelling prompt when it
 * reaches zero. A second after Start it copies the tank numbers from the active RCC vehicle and
 * sets calculateFuelNow, after which Update copies the vehicle's fuelTank into the bar each frame.
 * When the bar first reaches zero, a coroutine shows the no-fuel panel with a price and freezes
 * the truck for two seconds. The yes button then animates the filling slider in Update until it
 * reaches 62, and that value is written back to the vehicle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FuelManager : MonoBehaviour
{

	public static FuelManager instance;

	public RCC_CarControllerV3 carController;
	/// <summary>
	/// Despite its name, this holds the vehicle's current fuelTank level, refreshed every frame
	/// while calculateFuelNow is set.
	/// </summary>
	public float FullTankCapacity;
	public float FuelAmount;
	public float fuelDecreaseRate;

	public Slider fuelFillBar;

	[Header("Fuel Filling Prompt")]
	public GameObject NoFuelObj;
	public GameObject fuelPromptObj;
	public float fuelCost;
	public float FullTankCost;
	public GameObject fuelFillingObj;
	public Slider FuelFillingImg;
	public GameObject closeBtn;

	public Text fuelCostText;

	bool increasefuel;
	public Text tankFulltext;

	bool calculateFuelNow;
	bool tankEmpty;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The one-second delay lets GameManager's Start spawn myTruck first; until then
		// calculateFuelNow stays false, so Update reads nothing.
		Invoke("GetPlayerFuelDetails", 1);

	}

	public void GetPlayerFuelDetails()
	{


		carController = GameManager.instance.myTruck.GetComponent<RCC_CarControllerV3>();

		FullTankCapacity = RCC_SceneManager.Instance.activePlayerVehicle.fuelTank;
		FuelAmount = RCC_SceneManager.Instance.activePlayerVehicle.fuelTankCapacity;
		fuelDecreaseRate = RCC_SceneManager.Instance.activePlayerVehicle.fuelConsumptionRate;
		calculateFuelNow = true;

		Debug.Log("Full tank capacity::" + FullTankCapacity);
		Debug.Log("Fuel Amount::" + FuelAmount);

	}


	void Update()
	{

		if (calculateFuelNow)
		{

			FullTankCapacity = RCC_SceneManager.Instance.activePlayerVehicle.fuelTank;

			fuelFillBar.value = RCC_SceneManager.Instance.activePlayerVehicle.fuelTank;

			// The prompt starts once when the tank runs dry, not again each frame while it stays empty.
			if (fuelFillBar.value <= 0 && !tankEmpty)
			{
				StartCoroutine(EnableFuelFillingPrompt(0.1f));
			}
			tankEmpty = fuelFillBar.value <= 0;


		}

		if (increasefuel)
		{
			FuelFillingImg.value += 0.1f;

			// Filling stops only when the slider reads exactly 62, so the slider's max value must
			// be 62, where it clamps; at 0.1 per frame an empty tank takes 620 frames.
			if (FuelFillingImg.value == 62)
			{
				Debug.Log("tank full");
				increasefuel = false;
				tankFulltext.gameObject.SetActive(true);
				closeBtn.SetActive(true);

				RCC_SceneManager.Instance.activePlayerVehicle.fuelTank = 62;
			}
		}

	}

	IEnumerator EnableFuelFillingPrompt(float waitTime)
	{
		yield return new WaitForSeconds(0.1f);
		NoFuelObj.SetActive(true);
		CalculatingFuelCost();
		carController.GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds(2f);
		carController.GetComponent<Rigidbody>().isKinematic = false;
	}
	public void FillFuel_yesBtnClicked()
	{
		fuelPromptObj.SetActive(false);
		fuelFillingObj.SetActive(true);
		FuelFillingImg.value = RCC_SceneManager.Instance.activePlayerVehicle.fuelTank;
		increasefuel = true;


	}

	public void CancelBtnClicked()
	{
		NoFuelObj.SetActive(false);
	}
	public void FillFuel_CloseBtnClicked()
	{
		fuelFillingObj.SetActive(false);
		fuelPromptObj.SetActive(true);
		closeBtn.SetActive(false);
		tankFulltext.gameObject.SetActive(false);
		FuelFillingImg.value = 0;
		NoFuelObj.SetActive(false);

	}

	public void CalculatingFuelCost()
	{
		// FuelAmount holds the vehicle's tank capacity, so the cost is FullTankCost scaled by the
		// missing share of the tank: with FuelAmount 62, a level of 31 and FullTankCost 100, dif
		// is 31 and the text shows $50.
		float dif = FuelAmount - FullTankCapacity;
		fuelCost = (FullTankCost * dif) / FuelAmount;
		Debug.Log("fuel cost::" + fuelCost.ToString("F0"));
		fuelCostText.text = "$" + fuelCost.ToString("F0");

	}
}
