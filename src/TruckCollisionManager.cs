/*
 * Reacts to the truck's physics contacts. Any collision reports damage, and entering a tagged
 * trigger starts a matching response. The fuel, restaurant, hotel and police stops open a panel
 * and hold the truck still for three seconds before disabling that trigger. Other tags show a
 * parking prompt, load the next map section, switch rain on or load the level-complete scene. Each
 * response runs as a coroutine, so several can overlap if triggers are entered in quick
 * succession.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class TruckCollisionManager : MonoBehaviour 
{
	GameObject ObjTriggeredToTruck;


	void Start () 
	{
		
	}

    void OnCollisionEnter(Collision collision)
    {
		// Every collision, whatever the truck hits, calls TruckDamage once per contact start.
		DamageController.instance.TruckDamage();
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("PoliceCheckingTrigger"))
        {
			Debug.Log("police exitted");
        }
    }

	void OnTriggerEnter(Collider other)
	{
		// Each stop coroutine copies this as it starts, so a later trigger can't take its place.
		ObjTriggeredToTruck = other.gameObject;
       
        // These are separate checks, but a collider has one tag, so at most one branch runs per
        // trigger.
        if(other.gameObject.CompareTag("PetrolPumptrigger"))
		{
			StartCoroutine(OpenPetrolPumpObj(0.1f));
		}
		if(other.gameObject.CompareTag("RestaurantTrigger"))
		{
			StartCoroutine(OpenRestaurantObj(0.1f));
		}
		if(other.gameObject.CompareTag("HotelTrigger"))
		{
			StartCoroutine(OpenHotelObj(0.1f));
		}
		if(other.gameObject.CompareTag("PoliceCheckingTrigger"))
		{
            StartCoroutine(OpenPoliceCheckObj(0.1f));
        }
        if (other.gameObject.CompareTag("LoadNextMapTrigger"))
		{
			StartCoroutine(LoadNextmap(0.2f));
		}
		if (other.gameObject.CompareTag("ParkingPrompt"))
		{
			StartCoroutine(ParkingPrompt(0.1f));
		}
        if (other.gameObject.CompareTag("FinishTrigger"))
        {
			StartCoroutine(LoadLevelComplete(1.0f));
        }
		if (other.gameObject.CompareTag("RainTrigger"))
		{
			GameManager.instance.RainEffectOn();
		}

	}
    IEnumerator LoadLevelComplete(float waitTime)
    {
        // Waits waitTime, 1 s when called from the finish trigger, before switching scenes.
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("0_LevelComplete");
    }
	IEnumerator ParkingPrompt(float waitTime)
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.instance.parkingPrompt.gameObject.SetActive (true);
	}
	IEnumerator LoadNextmap(float waitTime)
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.instance.loadingMapObj.SetActive (true);
		// Both coroutines are started on LevelManager's own instance, so they run under that
		// object rather than under this truck.
		LevelManager.instance.StartCoroutine (LevelManager.instance.LoadNextmap(0.1f));
		LevelManager.instance.StartCoroutine(LevelManager.instance.SetRouteMap2Enable(0.1f));
		// The loading overlay stays up for 5 s after those coroutines start, however long they
		// take.
		yield return new WaitForSeconds(5);
		GameManager.instance.loadingMapObj.SetActive (false);
	}
		
	/// <summary>
	/// The stop runs in two steps. After 0.1 s the panel opens, the engine is killed and the body
	/// is made kinematic. Three seconds later physics resumes and the saved trigger is deactivated
	/// so the same stop can't fire again.
	/// </summary>
	IEnumerator OpenPetrolPumpObj(float waitTime)
	{
		GameObject stopTrigger = ObjTriggeredToTruck;
		yield return new WaitForSeconds(0.1f);
		Debug.Log ("triggered to petrol pump trigger");
		GameManager.instance.NoFuelObj.SetActive (true);
		FuelManager.instance.CalculatingFuelCost();
		this.gameObject.GetComponent<RCC_CarControllerV3> ().KillEngine ();
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds(3);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		stopTrigger.SetActive (false);
	}

	/// <summary>
	/// Same stop sequence as OpenPetrolPumpObj, without the fuel-cost step.
	/// </summary>
	IEnumerator OpenRestaurantObj(float waitTime)
	{
		GameObject stopTrigger = ObjTriggeredToTruck;
		yield return new WaitForSeconds(0.1f);
		Debug.Log ("triggered to restaurant trigger");
		GameManager.instance.restaurantObj.SetActive (true);
		this.gameObject.GetComponent<RCC_CarControllerV3> ().KillEngine ();
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds(3);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		stopTrigger.SetActive (false);
	}

	/// <summary>
	/// Same stop sequence as OpenPetrolPumpObj, without the fuel-cost step.
	/// </summary>
	IEnumerator OpenHotelObj(float waitTime)
	{
		GameObject stopTrigger = ObjTriggeredToTruck;
		yield return new WaitForSeconds(0.1f);
		Debug.Log ("triggered to hotel trigger");
		GameManager.instance.HotelObj.SetActive (true);
		this.gameObject.GetComponent<RCC_CarControllerV3> ().KillEngine ();
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds(3);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		stopTrigger.SetActive (false);
	}
	/// <summary>
	/// Same stop sequence as OpenPetrolPumpObj, without the fuel-cost step.
	/// </summary>
	IEnumerator OpenPoliceCheckObj(float waitTime)
	{
		GameObject stopTrigger = ObjTriggeredToTruck;
		yield return new WaitForSeconds(0.1f);
		Debug.Log ("triggered to police trigger");
		GameManager.instance.policeCheckingObj.SetActive (true);
		this.gameObject.GetComponent<RCC_CarControllerV3> ().KillEngine ();
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds(3);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		stopTrigger.SetActive (false);
	}
}
