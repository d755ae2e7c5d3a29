/*
 * Sets up and runs the in-level scene. Start stops other music and saves the current skybox, fog,
 * ambient light and tree colour. It then starts a chain in fixed order: SetThemeActive picks the
 * theme from LevelSelection.levelToLoad, SetLevelActive enables that level, SetTruckActive spawns
 * the truck and SetTrailersActive spawns the trailer, both at the level's LevelManager spawn
 * points. The remaining public methods are UI handlers for controls, mirror, pause, help, horn,
 * wipers and rain, and other scripts reach them and myTruck through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public GameObject[] playerTrucks;
	public GameObject[] myLevels;
	public GameObject[] myTrailers;

	public GameObject myTruck;
	public RCC_CarControllerV3 myTruckController;

	public GameObject myTrailer;

	public GameObject AutoAccelBtn;
	public GameObject WarningFineObj;
	public GameObject RemainingtimeObj;
	public GameObject NoFuelObj;
	public GameObject restaurantObj;
	public GameObject HotelObj;
	public GameObject policeCheckingObj;
	public GameObject loadingMapObj;
	public GameObject parkingPrompt;
	public GameObject startEngineBtn;
	public GameObject fineObj;
	public GameObject footerObj;
	public GameObject ControlsObj;
	public Image OrbitcameraImg;
	public Image DriverViewImg;

	public GameObject normalMinimap;
	public GameObject mirrorImageobj;

	public GameObject forestTheme;
	public GameObject snowTheme;
	public GameObject cityTheme;
	public GameObject desertTheme;

	public Material desert_skybox;
	public Material forset_skybox;
	public Material cloudy_skybox;
	public Material snow_skybox;
	public Material city_skybox;


	public GameObject pausePage;

	public int truckNum;
	public int levelNum;
	public bool isTesting;

	public Text timerText;



	public GameObject helpObj;
	public GameObject allHelpObj;
	public GameObject startEngineHelpTxt;

	public GameObject prelFObj;


	public GameObject rainEffect;

	public Image tintBg;

	public GameObject wipersObj;

	public Color currentFogColor;
	public Color raining_FogColor;
	public Color raining_LightCOlor;
	public Material bgTreesMat;
	public Color bgtreesMat_color;

	Material skyboxBeforeRain;
	Color fogColorBeforeRain, lightBeforeRain, treesColorBeforeRain;




	bool wipersActivated;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (Sound_Manager._instance)
		{
			Sound_Manager._instance.Stop_AllSounds();
			Sound_Manager._instance.Sound_playarea.Play();

		}

		// Keeps the level's weather from before any rain, which RainEffectOff puts back.
		skyboxBeforeRain = RenderSettings.skybox;
		fogColorBeforeRain = RenderSettings.fogColor;
		lightBeforeRain = RenderSettings.ambientLight;
		treesColorBeforeRain = bgTreesMat.color;
		SetThemeActive();
		AdManager.instance.RunActions(AdManager.PageType.InGame, 1, 0);




		// Help stays 0 until Help_ContinueBtnClicked, so the help panel appears at every level
		// start until the player dismisses it once.
		if (GameEnums.Help == 0)
		{
			helpObj.SetActive(true);

		}
	}

	public void EnableControls()
	{
		ControlsObj.SetActive(true);
	}

	public void DisableControls()
	{
		ControlsObj.SetActive(false);
	}


	public void OrbitDegreesImageActive()
	{
		Debug.Log("hi");
		OrbitcameraImg.gameObject.SetActive(true);
		// Fades in over 1.5 seconds; two seconds later OrbitDegreesImageDisable fades it out over
		// one second, leaving the image active but transparent.
		OrbitcameraImg.CrossFadeAlpha(1f, 1.5f, true);
		Invoke("OrbitDegreesImageDisable", 2);
	}

	public void OrbitDegreesImageDisable()
	{
		OrbitcameraImg.CrossFadeAlpha(0, 1f, true);
	}

	public void MirrorBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play();


		// The mirror image's active state is the toggle's only state, which keeps the image and
		// the PlayerManager mirror camera switched together.
		if (!mirrorImageobj.activeInHierarchy)
		{
			mirrorImageobj.SetActive(true);
			PlayerManager._instance.EnableMirrorCamera();
		}
		else
		{
			mirrorImageobj.SetActive(false);
			PlayerManager._instance.DisableMirrorCamera();
		}


	}




	public void SetThemeActive()
	{
		levelNum = LevelSelection.levelToLoad;

		// Levels 1 to 10 each map to one theme; any other number activates no theme, though the
		// level and truck still load.
		if (levelNum == 1 || levelNum == 2 || levelNum == 4 || levelNum == 6)
		{
			forestTheme.SetActive(true);
			currentFogColor=RenderSettings.fogColor;
		}

		if (levelNum == 3 || levelNum == 8 || levelNum == 10)
		{
			snowTheme.SetActive(true);
		}



		if (levelNum == 5 || levelNum == 7 || levelNum == 9)
		{
			desertTheme.SetActive(true);
		}

		
		// Each step of the chain calls the next, so calling SetThemeActive alone builds the whole
		// level.
		SetLevelActive();
	}



	public void SetLevelActive()
	{
		if (isTesting)
			myLevels[levelNum - 1].SetActive(true);
		else
		{
			Debug.Log("level to load ::" + LevelSelection.levelToLoad);
			// Level numbers start at 1, so level 1 enables myLevels[0].
			myLevels[LevelSelection.levelToLoad - 1].SetActive(true);
		}
		// The level is enabled before the truck is spawned because spawning reads
		// LevelManager.instance's spawn points.
		SetTruckActive();
	}


	public void SetTruckActive()
	{
		if (isTesting)
		{
			myTruck = Instantiate(playerTrucks[truckNum], Vector3.zero, Quaternion.identity);
			myTruck.transform.position = LevelManager.instance.truckSpawnPos.transform.position;
			myTruck.transform.rotation = LevelManager.instance.truckSpawnPos.transform.rotation;
			myTruckController = myTruck.GetComponent<RCC_CarControllerV3>();

		}
		else
		{

			// Unlike levels, the vehicle number is used as an index with no offset:
			// currentVehicleNum 1 spawns playerTrucks[1].
			myTruck = Instantiate(playerTrucks[GameEnums.currentVehicleNum], Vector3.zero, Quaternion.identity);
			myTruck.transform.position = LevelManager.instance.truckSpawnPos.transform.position;
			myTruck.transform.rotation = LevelManager.instance.truckSpawnPos.transform.rotation;
			myTruckController = myTruck.GetComponent<RCC_CarControllerV3>();

		}


		SetTrailersActive();

	}

	public void SetTrailersActive()
	{
		// There is one trailer prefab per level, indexed like myLevels.
		myTrailer = Instantiate(myTrailers[levelNum - 1], Vector3.one, Quaternion.identity);
		myTrailer.transform.position = LevelManager.instance.trailerSpawnPos.transform.position;
		myTrailer.transform.rotation = LevelManager.instance.trailerSpawnPos.transform.rotation;
	}

	public void PausebtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play();
		pausePage.SetActive(true);
		// The pause page appears at once, but time freezes two seconds later, so anything driven
		// by scaled time keeps running for those two seconds.
		Invoke("StopTime", 2f);

	}

	void StopTime()
	{
		Time.timeScale = 0f;
	}

	public void Help_ContinueBtnClicked()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play();
		helpObj.SetActive(false);
		GameEnums.Help = 1;
	}

	public void WatchVideoToContinueSuccessEvent()
	{
		if (Sound_Manager._instance)
			Sound_Manager._instance.Sound_Button.Play();
		prelFObj.SetActive(false);
		// Makes the truck's Rigidbody non-kinematic so physics moves it again, and sets the
		// current level's levelTime to 60.
		myTruck.GetComponent<Rigidbody>().isKinematic = false;
		myLevels[LevelSelection.levelToLoad - 1].gameObject.GetComponent<LevelManager>().levelTime = 60;
	}

	public void RainEffectOn()
	{
		rainEffect.SetActive(true);
		Sound_Manager._instance.Sound_Rain.Play();
		RenderSettings.skybox = cloudy_skybox;
		// Color.Lerp clamps t to 1, so a t of 2 gives raining_FogColor exactly and currentFogColor
		// has no effect.
		RenderSettings.fogColor=Color.Lerp(currentFogColor,raining_FogColor,2f);
		RenderSettings.ambientLight=raining_LightCOlor;

		bgTreesMat.color=bgtreesMat_color;
	}

	public void RainEffectOff()
	{
		rainEffect.SetActive(false);
		RenderSettings.skybox = skyboxBeforeRain;
		RenderSettings.fogColor = fogColorBeforeRain;
		RenderSettings.ambientLight = lightBeforeRain;
		bgTreesMat.color = treesColorBeforeRain;
		// Stopping every sound also stops the rain loop started in RainEffectOn; the play-area
		// music is then restarted.
		Sound_Manager._instance.Stop_AllSounds();
		Sound_Manager._instance.Sound_playarea.Play();
	}
	public void HornbtnClicked()
	{
		Sound_Manager._instance.horn_sound.Play();
	}

	public void WipersBtnClicked()
	{

		wipersActivated = !wipersActivated;

		Debug.Log("wipers activated:" + wipersActivated);

		if (wipersActivated)
		{
			// Disabling the Animator freezes the wipers in whatever pose they are in rather than
			// returning them to rest.
			wipersObj.GetComponent<Animator>().enabled = true;

			Sound_Manager._instance.sound_Wipers.Play();
		}
		else
		{
			wipersObj.GetComponent<Animator>().enabled = false;
			Sound_Manager._instance.sound_Wipers.Stop();
		}


	}



}
