using UnityEngine;
using System.Collections;

/// <summary>
/// On each level object: spawn points, the level timer and the route's map sections.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager instance;

	public GameObject truckSpawnPos;
	public GameObject trailerSpawnPos;

	public float levelTime;
	public bool startTimer;

	public GameObject firstMap;
	public GameObject nextMap;
	public GameObject routeMap1;
	public GameObject routeMap2;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		startTimer = true;
	}

	void Update()
	{
		// Counts down only above 0, so the 60 s that the continue video adds start it again.
		if (startTimer && levelTime > 0)
		{
			levelTime -= Time.deltaTime;
			if (levelTime <= 0)
			{
				levelTime = 0;
				GameManager.instance.prelFObj.SetActive(true);
				GameManager.instance.myTruck.GetComponent<Rigidbody>().isKinematic = true;
			}
			GameManager.instance.timerText.text = string.Format("{0:00}:{1:00}", (int)levelTime / 60, (int)levelTime % 60);
		}
	}

	public IEnumerator LoadNextmap(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		firstMap.SetActive(false);
		nextMap.SetActive(true);
	}

	public IEnumerator SetRouteMap2Enable(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		routeMap1.SetActive(false);
		routeMap2.SetActive(true);
	}
}
