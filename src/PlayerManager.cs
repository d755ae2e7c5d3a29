using UnityEngine;

/// <summary>
/// On each truck: where the trailer sits on it, and its mirror camera.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public static PlayerManager _instance;

	/// <summary>
	/// The trailer's local position on this truck.
	/// </summary>
	public Vector3 trailerAttachPosition;
	public GameObject mirrorCamera;

	void Awake()
	{
		_instance = this;
	}

	public void EnableMirrorCamera()
	{
		mirrorCamera.SetActive(true);
	}

	public void DisableMirrorCamera()
	{
		mirrorCamera.SetActive(false);
	}
}
