/*
 * After 0.5 s the camera takes GameManager's truck as player. From then on, each LateUpdate copies
 * the truck's x and z, keeps the camera's own height, and matches the truck's yaw at 45° pitch.
 */
using UnityEngine;

public class FollowPlayerCam : MonoBehaviour {

	bool followPlayer;
	public Transform player;

	// Use this for initialization
	void Awake () {
		Invoke ("SetPlayer",0.5f);
	}

	void SetPlayer()
	{
		player = GameManager.instance.myTruck.transform;
		followPlayer = true;
	}

	// Update is called once per frame
	void LateUpdate () {
		if (followPlayer) {
			Vector3 followPosition = player.position;
			followPosition.y = transform.position.y;
			transform.position = followPosition;
			transform.rotation = Quaternion.Euler(45, player.eulerAngles.y, 0);
		}
	}
}
