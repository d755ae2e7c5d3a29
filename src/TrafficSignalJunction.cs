/*
 * Cycles four traffic-signal poles so that one shows green while the other three show red. Start
 * begins a chain of four coroutines. Each one waits, repaints every pole's lights and then starts
 * the next, and the fourth starts the first again. The cycle therefore runs for as long as this
 * object stays active. Awake sets the shared instance field so other scripts can reach this
 * junction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrafficSignalJunction : MonoBehaviour
{
	public static TrafficSignalJunction instance;
	public GameObject[] trafficSignals;

	public GameObject[] signal1_PoleLights;
	public GameObject[] signal2_PoleLights;
	public GameObject[] signal3_PoleLights;
	public GameObject[] signal4_PoleLights;

	public Material redSignalMat;
	public Material greenSignalMat;
	public Material orangeSignalMat;

	public int signalTimeDelay;

	void Awake(){
		instance = this;
	}

	void Start () 
	{
		// The first green comes after 1 s, and every later switch waits signalTimeDelay seconds.
		// For example, with a delay of 10 the second pole turns green at 11 s and the third at 21
		// s.
		StartCoroutine (Signal_1 (1));
	}

	IEnumerator Signal_1(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		// Only the first three lights of each pole array are repainted, so every array needs at
		// least three entries.
		for (int i = 0; i < 3; i++)
		{
			signal1_PoleLights [i].GetComponent<Renderer> ().material = greenSignalMat;
			signal2_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
			signal3_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
			signal4_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
		}
		StartCoroutine(Signal_2(signalTimeDelay));
	}

	IEnumerator Signal_2(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		for (int i = 0; i < 3; i++) 
		{
			signal2_PoleLights [i].GetComponent<Renderer> ().material = greenSignalMat;
			signal1_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
			signal3_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
			signal4_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
		}
		StartCoroutine(Signal_3(signalTimeDelay));
	}

	IEnumerator Signal_3(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		for (int i = 0; i < 3; i++) 
		{
		signal3_PoleLights [i].GetComponent<Renderer> ().material = greenSignalMat;
		signal1_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
		signal2_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
		signal4_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
		}
		StartCoroutine(Signal_4(signalTimeDelay));
	}

	IEnumerator Signal_4(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		for (int i = 0; i < 3; i++) 
		{
			signal4_PoleLights [i].GetComponent<Renderer> ().material = greenSignalMat;
			signal1_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
			signal2_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
			signal3_PoleLights [i].GetComponent<Renderer> ().material = redSignalMat;
		}
		// Restarting Signal_1 with signalTimeDelay rather than 1 gives all four phases the same
		// length once the cycle repeats.
		StartCoroutine(Signal_1(signalTimeDelay));
	}



}
