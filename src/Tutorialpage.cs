/*
 * Steps through tutorial images while the saved help flag is 0, one image per page index. The last
 * page is at index 5, and continuing from it marks the help as seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorialpage : MonoBehaviour {

	public static Tutorialpage instance;
	public static string Help = "help";
	public Image[] tutorialimage;

	public GameObject nextbtn;
	public GameObject contnubtn;
	public Text cameratutorial;
	int count;
	void Start () 
	{
		instance = this;
	}

	void OnEnable ()
	{
		Debug.Log (count + " count num=----= ");
		// GetInt returns 0 when the key was never saved, so the tutorial keeps showing until
		// continuebtn stores 1.
		if (PlayerPrefs.GetInt (Help) == 0) {
			if (count != 0) {
				tutorialimage [count - 1].gameObject.SetActive (false);
				contnubtn.SetActive (false);
			} 

			if (count == 0) {
				contnubtn.SetActive (true);
				nextbtn.SetActive (false);
			} else {
				contnubtn.SetActive (false);
				nextbtn.SetActive (true);
			}
            
			tutorialimage [count].gameObject.SetActive (true);
		}
	}

	void Update () 
	{
		// Grows the current image's fill by 0.1 each frame, so it is full after ten frames; page 5
		// is not filled here.
		if (count <= 4) {
			if (tutorialimage [count].fillAmount < 1) {
				tutorialimage [count].fillAmount += 0.1f;
			}
		}

	}


	public void Nextbtn()
	{
		
		count++;
		tutorialimage [count-1].gameObject.SetActive (false);
		Debug.Log (count + " count ======+ ");
           if (count == 5)
           {
			tutorialimage[count].gameObject.SetActive(true);
			 cameratutorial.gameObject.SetActive(true);
			contnubtn.SetActive(true);
			nextbtn.SetActive(false);
            }
           
         else  {
			tutorialimage[count].gameObject.SetActive(true);
			nextbtn.SetActive(true);
			contnubtn.SetActive(false);
           }
		
	}
     public void continuebtn()
	{
		this.gameObject.SetActive (false);
		if (count < 5)
		{
			// An early continue restarts at page 1, so the next enable hides image 0 and shows
			// image 1 with the Next button.
			count = 1;
		}
		if (count == 5)
		{
			cameratutorial.gameObject.SetActive(false);
			PlayerPrefs.SetInt (Help, 1);
		}
		Debug.Log(count +" count ---  levelunlocked " + GameEnums.LevelsUnlocked);
	}



}
