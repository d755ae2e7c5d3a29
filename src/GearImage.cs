/*
 * Shows which gear the truck is in; each call leaves one of two images, drive or reverse, visible,
 * and other scripts reach it through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearImage : MonoBehaviour
{	
	public static GearImage instance;

	public Image gearD;
	public Image gearR;

	void Awake()
	{
		instance=this;
	}

	void Start()
	{
		
	}

	public	void Gear_D()
	{
		gearD.gameObject.SetActive(true);
		gearR.gameObject.SetActive(false);
	}

	public void Gear_R()
	{
		gearD.gameObject.SetActive(false);
		gearR.gameObject.SetActive(true);
	}
}
