/*
 * Sets a wiper flag on start and exposes a speed value that defaults to 10.
 */
using UnityEngine;

public class WipersFun : MonoBehaviour {
	private bool wipersActivated;
	public float speed= 10.0f;

	void Start () {
		wipersActivated = true;
	}

	void Update () {
		if (wipersActivated) {
		}

	}
}
