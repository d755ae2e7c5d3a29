/*
 * Attaches a parked trailer to the player's truck when this trigger meets a collider tagged
 * TrailerTrigger. Until then the trailer stays kinematic, with its joint link, trailer controller,
 * wheels and lights switched off. On contact the trailer is parented to the truck at a set offset
 * while a tint image flashes. One second later its joint, wheels, lights and physics come on, the
 * camera is moved and the cargo is released. Other methods detach the trailer, switch camera
 * views, freeze or free the cargo, and save and restore cargo poses.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class TrailerTrigger : MonoBehaviour 
{
	public static TrailerTrigger _instance;
	public GameObject truckTrailer;
	public GameObject wheelColliderObject;
	public GameObject trailerLightsObj;
	public GameObject arrowObj;
	public GameObject[] goodsToTransport;
	public GameObject cameraposAfterTrailerAttached;
	public GameObject cameraPosForDriverView;
	public GameObject cameraThirdPos;
	private Transform myCamera;
	public bool trailerAttached;
	Vector3[] goodsPosition;
	Quaternion[] goodsRotation;

	void Awake()
	{
		_instance = this;
		// A kinematic body isn't moved by physics, so the trailer keeps its placed pose until
		// EnableOriginalTrailer clears the flag.
		truckTrailer.GetComponent<Rigidbody> ().isKinematic = true;
	}

	void Start () 
	{
		trailerAttached = false;
		// The camera moved by the view methods is the first child of the object named RCCCamera,
		// so Start must run before any of them.
		myCamera = GameObject.Find ("RCCCamera").transform.GetChild(0).transform;
		// One second after start the trailer's controller, joint link, wheels and lights are
		// switched off.
		Invoke ("SetWheelCollidersDisable",1f);
		cameraposAfterTrailerAttached = GameObject.Find ("CamPosAfterTrailerAttached");
		cameraPosForDriverView = GameObject.Find ("CamPosForDriverView");
		cameraThirdPos = GameObject.Find ("CamThirdPos");
		
	}
	public void SetWheelCollidersDisable()
	{
		truckTrailer.GetComponent<RCC_TruckTrailer> ().enabled = false;
		truckTrailer.GetComponent<ConfigurableJoint> ().connectedBody = null;
		wheelColliderObject.SetActive (false);
		trailerLightsObj.SetActive (false);
	}
		
	/// <summary>
	/// Unlike the startup switch-off, detaching also makes the trailer kinematic again and
	/// unparents it from the truck.
	/// </summary>
	public void DetachTrailer()
	{
		truckTrailer.GetComponent<RCC_TruckTrailer> ().enabled = false;
		truckTrailer.GetComponent<ConfigurableJoint> ().connectedBody = null;
		wheelColliderObject.SetActive (false);
		trailerLightsObj.SetActive (false);
		truckTrailer.GetComponent<Rigidbody> ().isKinematic = true;
		truckTrailer.transform.parent = null;
	}

	void OnTriggerEnter(Collider col)
	{
		// Parenting and the fixed local pose snap the trailer onto the truck, while physics stays
		// off for one more second.
		if(col.gameObject.CompareTag("TrailerTrigger"))
		{
			Debug.Log("col>>>>"+col.gameObject.name);
			Sound_Manager._instance.sound_trailerAttach.Play ();
			GameManager.instance.tintBg.gameObject.SetActive (true);
			ImageCrossFadeIn ();
			truckTrailer.transform.parent = GameManager.instance.myTruck.transform;
			truckTrailer.transform.localPosition = PlayerManager._instance.trailerAttachPosition;
			truckTrailer.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			// The 1 s wait falls inside the tint flash, which is only fully hidden 1.2 s after
			// contact.
			Invoke ("EnableOriginalTrailer",1f);
		}
		
	}
	void EnableOriginalTrailer()
	{
		trailerAttached = true;
		truckTrailer.GetComponent<RCC_TruckTrailer> ().enabled = true;
		truckTrailer.GetComponent<ConfigurableJoint> ().connectedBody = GameManager.instance.myTruck.GetComponent<Rigidbody>();
		wheelColliderObject.SetActive (true);
		wheelColliderObject.transform.GetChild (0).transform.GetComponent<RCC_WheelCollider>().enabled = true;
		wheelColliderObject.transform.GetChild (1).transform.GetComponent<RCC_WheelCollider>().enabled = true;
		trailerLightsObj.SetActive (true);
		arrowObj.SetActive (false);
		truckTrailer.GetComponent<Rigidbody> ().isKinematic = false;
		// transform.root is the top of this object's hierarchy; its camera config is set to a
		// fixed distance of 100 and a height of 25.
		transform.root.GetComponent<RCC_CameraConfig> ().automatic = false;
		transform.root.GetComponent<RCC_CameraConfig> ().distance = 100;
		transform.root.GetComponent<RCC_CameraConfig> ().height = 25;
		myCamera.transform.position = cameraposAfterTrailerAttached.transform.position;
		for (int i = 0; i < goodsToTransport.Length; i++) 
		{
			goodsToTransport [i].GetComponent<Rigidbody> ().isKinematic = false;
		}
	}

	public void CamPosForDriverView()
	{
		myCamera.transform.position = cameraPosForDriverView.transform.position;
		myCamera.transform.rotation = cameraPosForDriverView.transform.rotation;
	}

	public void SetCameraThirdPos()
	{
		myCamera.transform.position = cameraThirdPos.transform.position;
		myCamera.transform.rotation = cameraThirdPos.transform.rotation;
	}

	public void FreezGoodsValues()
    {
		for (int i = 0; i < goodsToTransport.Length; i++)
		{
			goodsToTransport[i].GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	public void UnFreezGoodsValues()
	{
		for (int i = 0; i < goodsToTransport.Length; i++)
		{
			goodsToTransport[i].GetComponent<Rigidbody>().isKinematic = false;
		}
	}

	void ImageCrossFadeIn()
	{
		Debug.Log ("tintbg fadein");
		GameManager.instance.tintBg.CrossFadeAlpha(1, 0.2f,false);
		// The fade-in takes 0.2 s and the fade-out starts at 0.5 s, so the image stays fully
		// opaque for about 0.3 s.
		Invoke ("ImageCrossFadeOut",0.5f);
	}
	void ImageCrossFadeOut()
	{
		GameManager.instance.tintBg.CrossFadeAlpha(0,0.7f,false);
		// The object is hidden once the 0.7 s fade-out has played.
		Invoke ("HideTintBg",0.7f);
	}
	void HideTintBg()
	{
		GameManager.instance.tintBg.gameObject.SetActive (false);
	}

	/// <summary>
	/// Each saved local position is raised 1 unit on y, so a reset puts the cargo slightly above
	/// where it was saved; for example, y = 2 is restored as y = 3.
	/// </summary>
	public void SaveGoodsPosition()
	{
		goodsPosition = new Vector3[goodsToTransport.Length];
		goodsRotation = new Quaternion[goodsToTransport.Length];
		for (int i=0; i<goodsToTransport.Length; i++) 
		{
			 goodsPosition [i] = new Vector3 (goodsToTransport [i].transform.localPosition.x, goodsToTransport [i].transform.localPosition.y+1, goodsToTransport [i].transform.localPosition.z);
			goodsRotation [i] = goodsToTransport [i].transform.localRotation;
			Debug.Log ("InitgoodsPosition__:" + goodsPosition [i]);
			Debug.LogWarning ("InitgoodsRotation__:" + goodsRotation [i]);
		}

	}
	/// <summary>
	/// Reads the arrays that SaveGoodsPosition allocates, so that method must run first and the
	/// cargo array must not grow in between.
	/// </summary>
	public void ResetGoodsPosition()
	{
		for (int i=0; i<goodsToTransport.Length; i++) 
		{
			goodsToTransport [i].transform.localPosition = goodsPosition [i];
			goodsToTransport [i].transform.localRotation = goodsRotation [i];
			Debug.Log ("Pos After Reset:" + goodsToTransport [i].transform.localPosition);
			Debug.LogWarning ("Rotation After Reset:" + goodsToTransport [i].transform.localRotation);
		}
	}

	void EnableAllColliders()
	{
		for (int i=0; i<goodsToTransport.Length; i++) 
		{
			// Cargo without a BoxCollider is skipped.
			if (goodsToTransport [i].GetComponent<BoxCollider> ()) 
			{
				Debug.Log ("BoxCollider__");
				goodsToTransport [i].GetComponent<BoxCollider> ().enabled = true;
			}
		}
	}
}
